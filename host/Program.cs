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

    /// <summary>Enabled colliders of active objects that the main camera shows, each with the middle of its part on screen.</summary>
    static (BoxCollider2D box, Vector2 at)[] OnScreen()
    {
        Camera cam = Camera.main;
        if (cam == null) return new (BoxCollider2D, Vector2)[0];
        Vector3 low = cam.ScreenToWorldPoint(Vector3.zero), high = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        return Engine.Colliders().Select(c =>
        {
            c.Bounds(out Vector2 min, out Vector2 max);
            float x0 = Math.Max(min.x, low.x), x1 = Math.Min(max.x, high.x), y0 = Math.Max(min.y, low.y), y1 = Math.Min(max.y, high.y);
            return (box: c, at: x0 <= x1 && y0 <= y1 ? new Vector2((x0 + x1) / 2, (y0 + y1) / 2) : (Vector2?)null);
        }).Where(v => v.at.HasValue).Select(v => (v.box, v.at.Value)).ToArray();
    }

    static void Tap(string tag, int n)
    {
        var target = OnScreen().Where(v => v.box.tag == tag).Skip(n - 1).FirstOrDefault();
        if (target.box == null)
        {
            Engine.Print($"nothing tagged {tag} on screen");
            return;
        }
        RaycastHit2D hit = Physics2D.Raycast(target.at, Vector2.zero);
        Engine.Print($"tap {tag}: hit {hit.transform.name} ({hit.transform.tag})");
        Engine.Press(Camera.main.WorldToScreenPoint(target.at));
        Engine.Frame();
    }

    static void Show()
    {
        Engine.Print($"scene {Engine.Scene}");
        foreach (GameObject go in Engine.Live().Where(o => o.activeInHierarchy))
            foreach (Text t in go.components.OfType<Text>())
                if (t.enabled && t.text.Trim() != "") Engine.Print($"  {go.name}: {t.text.Replace("\n", " / ")}");
        var shown = OnScreen().Where(v => v.box.tag != "Untagged").Select(v => v.box).ToList();
        Engine.Print("  tappable: " + string.Join(", ", shown.Select(c => c.tag).Distinct()));
        // Where each tagged box is, so that a run can be aimed as on a screen.
        foreach (BoxCollider2D c in shown)
        {
            c.Bounds(out Vector2 min, out Vector2 max);
            Engine.Print($"    {c.tag} at x {min.x:F1} to {max.x:F1}, y {min.y:F1} to {max.y:F1}");
        }
    }
}
