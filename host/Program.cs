// The start: does Unity's part for the game in src/ on the engine stand-in. It sets the scenes up
// (Scenes.cs), runs frames of 1/60 s and takes the player's input as typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

[assembly: InternalsVisibleTo("Tests")]

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
        PlayerPrefs.Save();
    }

    /// <summary>Runs one typed command: wait S, tap [TAG [N]], key NAME, show, prefs or quit.</summary>
    public static void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            case "wait":
                for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.quit; i--) Engine.Frame();
                break;
            case "tap" when w.Length == 1:
                Engine.Press(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
                Engine.Frame();
                break;
            case "tap":
                Tap(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(w[1], true));
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            case "prefs":
                foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key, StringComparer.Ordinal)) Engine.Print($"{p.Key} = {p.Value}");
                break;
            case "quit":
                Engine.quit = true;
                break;
            default:
                Engine.Print("unknown command: " + line);
                break;
        }
    }

    /// <summary>Enabled colliders of active objects that the main camera shows.</summary>
    static BoxCollider2D[] OnScreen()
    {
        Camera cam = Camera.main;
        if (cam == null) return new BoxCollider2D[0];
        return Engine.Colliders().Where(c =>
        {
            Vector3 s = cam.WorldToScreenPoint(c.transform.TransformPoint(c.offset));
            return s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
        }).ToArray();
    }

    static void Tap(string tag, int n)
    {
        BoxCollider2D target = OnScreen().Where(c => c.tag == tag).Skip(n - 1).FirstOrDefault();
        if (target == null)
        {
            Engine.Print($"nothing tagged {tag} on screen");
            return;
        }
        Vector3 world = target.transform.TransformPoint(target.offset);
        RaycastHit2D hit = Physics2D.Raycast(world, Vector2.zero);
        Engine.Print($"tap {tag}: hit {hit.transform.name} ({hit.transform.tag})");
        Engine.Press(Camera.main.WorldToScreenPoint(world));
        Engine.Frame();
    }

    static void Show()
    {
        Engine.Print($"scene {Engine.Scene}");
        foreach (GameObject go in Engine.Live().Where(o => o.activeInHierarchy))
            foreach (Text t in go.components.OfType<Text>())
                if (t.enabled && t.text.Trim() != "") Engine.Print($"  {go.name}: {t.text.Replace("\n", " / ")}");
        Engine.Print("  tappable: " + string.Join(", ", OnScreen().Select(c => c.tag).Where(t => t != "Untagged").Distinct()));
    }
}
