// Stand-in for Unity's engine: the static services that src/ uses (time, input, screen, log,
// application, saved preferences, 2D point queries, screen capture, ping, scene loading).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Fixed frames of 1/60 s.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60;
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Space, Escape }

    /// <summary>Each press is true for the one frame in which the program makes it.</summary>
    public static class Input
    {
        internal static bool mouseDown;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && keys.Contains(key);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
        public static bool fullScreen { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool isEditor => false;

        /// <summary>The folder named by PERSISTENT_DATA_PATH, else one under the user's local application data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "squid-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>From the machine's network interfaces: one that is up and not the loopback counts as a local network.</summary>
        public static NetworkReachability internetReachability =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void OpenURL(string url) => Engine.Print("OpenURL: " + url);

        public static void Quit()
        {
            Engine.Print("Application.Quit");
            Engine.quit = true;
        }
    }

    /// <summary>Kept in a file in persistentDataPath, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, JsonElement> values;
        internal static bool dirty;
        internal static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static Dictionary<string, JsonElement> All => values ??= System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
            : new Dictionary<string, JsonElement>();

        static void Set<T>(string key, T value)
        {
            All[key] = JsonSerializer.SerializeToElement(value);
            dirty = true;
        }

        internal static void Save()
        {
            if (!dirty) return;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(All));
            dirty = false;
        }

        public static bool HasKey(string key) => All.ContainsKey(key);
        public static int GetInt(string key) => All.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0;
        public static string GetString(string key) => All.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
    }

    public static class Physics2D
    {
        /// <summary>
        /// With a zero direction, a point query: the enabled box of an active object that holds the
        /// point; where several do, the one nearest the camera, then the newest.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            BoxCollider2D best = null;
            foreach (BoxCollider2D box in Engine.Colliders())
                if (box.Contains(origin) && (best == null || box.transform.position.z < best.transform.position.z
                    || box.transform.position.z == best.transform.position.z && box.gameObject.order > best.gameObject.order))
                    best = box;
            return new RaycastHit2D { transform = best?.transform };
        }
    }

    /// <summary>Writes a blank PNG of the screen's size times superSize: nothing is rendered here.</summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
            using var file = System.IO.File.Create(Path.Combine(Application.persistentDataPath, filename));
            file.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            var header = new MemoryStream();
            foreach (int v in new[] { w, h }) header.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
            header.Write(new byte[] { 8, 0, 0, 0, 0 });
            Chunk(file, "IHDR", header.ToArray());
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Fastest, true))
            {
                var row = new byte[w + 1];
                for (int y = 0; y < h; y++) z.Write(row);
            }
            Chunk(file, "IDAT", data.ToArray());
            Chunk(file, "IEND", new byte[0]);
            Engine.Print($"Screenshot saved: {filename} ({w}x{h})");
        }

        static void Chunk(Stream s, string type, byte[] body)
        {
            byte[] typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(body).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            crc ^= 0xFFFFFFFF;
            s.Write(new[] { (byte)(body.Length >> 24), (byte)(body.Length >> 16), (byte)(body.Length >> 8), (byte)body.Length });
            s.Write(typed);
            s.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc });
        }
    }

    /// <summary>A real ICMP echo; done once a reply came back.</summary>
    public sealed class Ping
    {
        readonly Task<PingReply> reply;
        public Ping(string address) { reply = new System.Net.NetworkInformation.Ping().SendPingAsync(address, 5000); }
        public bool isDone => reply.IsCompletedSuccessfully && reply.Result.Status == IPStatus.Success;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, the scene with this index replaces the current one.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
