// Helpers for the scene set-ups: blank objects with tags, colliders and components, prefabs, and
// blank placeholders for the object fields that a set-up leaves unset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Build
{
    /// <summary>A blank object at (x, y) local to its parent.</summary>
    internal static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParentLocal(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>A tappable or trigger box on the object, size w x h in its local space.</summary>
    internal static GameObject Box(this GameObject go, float w = 1, float h = 1)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    /// <summary>A camera tagged MainCamera at (x, y), 10 in front of the world, with its listener.</summary>
    internal static GameObject Cam(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        GameObject cam = Obj(name, x, y, parent, "MainCamera", active);
        cam.transform.localPosition = new Vector3(x, y, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        return cam;
    }

    internal static Text Label(string name, string text = "", float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        Text t = Obj(name, x, y, parent, active: active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    internal static SpriteRenderer Sprite(string name, float x = 0, float y = 0, Transform parent = null, string tag = null, bool active = true) =>
        Obj(name, x, y, parent, tag, active).AddComponent<SpriteRenderer>();

    internal static GameObject Prefab(GameObject go) => Engine.Prefab(go);

    internal static List<T> Blanks<T>(int n, string name) where T : UnityEngine.Object, new() =>
        Enumerable.Range(0, n).Select(i => new T { name = name + i }).ToList();

    /// <summary>
    /// Fills each object field of the behaviour that is still unset, but those named, with a blank
    /// placeholder: an inactive object, an active object with the component, or a blank asset.
    /// </summary>
    internal static T Fill<T>(T m, params string[] leaveNull) where T : MonoBehaviour
    {
        foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType;
            if (f.DeclaringType.Assembly != m.GetType().Assembly || leaveNull.Contains(f.Name) || !(f.GetValue(m) is null)) continue;
            string name = m.GetType().Name + "." + f.Name;
            if (t == typeof(GameObject)) f.SetValue(m, Obj(name, active: false));
            else if (t == typeof(Transform)) f.SetValue(m, Obj(name).transform);
            else if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly)
                f.SetValue(m, typeof(GameObject).GetMethod(nameof(GameObject.AddComponent)).MakeGenericMethod(t).Invoke(Obj(name), null));
            else if (t == typeof(UnityEngine.Sprite) || t == typeof(AudioClip)) f.SetValue(m, Activator.CreateInstance(t));
        }
        return m;
    }
}
