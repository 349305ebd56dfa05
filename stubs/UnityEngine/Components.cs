// Stand-in for Unity's engine: the components and assets that src/ uses. They keep state only:
// nothing is drawn or heard. Camera maps the screen onto the world as an orthographic camera does.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Collider2D : Behaviour { }

    /// <summary>An axis-aligned box, size and offset in the object's local space.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Contains(Vector2 p)
        {
            Bounds(out Vector2 min, out Vector2 max);
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 c = transform.TransformPoint(offset), s = transform.lossyScale;
            float hw = System.Math.Abs(size.x * s.x) / 2, hh = System.Math.Abs(size.y * s.y) / 2;
            min = new Vector2(c.x - hw, c.y - hh);
            max = new Vector2(c.x + hw, c.y + hh);
        }
    }

    /// <summary>Marks an object whose colliders send trigger messages.</summary>
    public class Rigidbody2D : Component { }

    public class Animator : Behaviour { }
    public class AudioListener : Behaviour { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        public bool mute;
        /// <summary>Nothing is heard: once played, a source counts as playing on.</summary>
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public void Stop(bool withChildren) { }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture?.name ?? "" };
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; }

        /// <summary>Takes the size from a PNG's header; false when the data is no PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    /// <summary>An orthographic camera looking along +z over the whole screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Live())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Camera c in go.components.FindAll(c => c is Camera))
                            if (c.enabled && !c.destroyed) return c;
                return null;
            }
        }

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 o = transform.position;
            return new Vector3(o.x + (p.x / Screen.width * 2 - 1) * HalfWidth, o.y + (p.y / Screen.height * 2 - 1) * orthographicSize, o.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f)));

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 o = transform.position;
            return new Vector3(((w.x - o.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - o.y) / orthographicSize + 1) / 2 * Screen.height, w.z - o.z);
        }
    }
}
