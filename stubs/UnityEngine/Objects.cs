// Stand-in for Unity's engine: the object model (Object, GameObject, components, Transform,
// behaviours and coroutines) that src/ uses. The frame loop that drives it is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string ownName = "";

        /// <summary>A component's name is its object's.</summary>
        public string name
        {
            get => this is Component c && !(c.go is null) ? c.go.name : ownName;
            set
            {
                if (this is Component c && !(c.go is null)) c.go.name = value;
                else ownName = value;
            }
        }

        static bool Dead(Object o) => o is null || o.destroyed;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the bare name, where Unity's ToString adds the object's type in parentheses after
        /// it.
        /// </summary>
        public override string ToString() => name;
        internal Object Shallow() => (Object)MemberwiseClone();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Instantiate(original, position, rotation, null);

        /// <summary>
        /// Only a GameObject is cloned here, and the rotation is ignored. A component original
        /// reaches Engine.Clone as null, whereas Unity copies that component's object and returns
        /// the copied component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Engine.Clone(original as GameObject, position, parent) as T;

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t && !c.destroyed) return t;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, asset;
        internal readonly long order;
        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            order = Engine.Register(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was && !value) Engine.Deactivated(this);
            if (!was && activeInHierarchy) Engine.Activated(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                // Turning a behaviour off sends nothing here, unlike Unity, which calls OnDisable
                // on a behaviour whose object is active.
                if (value && go != null && go.activeInHierarchy && this is MonoBehaviour m && m.awoken) Engine.Send(m, "OnEnable");
            }
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal object waitingOn;
        internal double resumeAt;
        internal long frame, tick;
        internal Coroutine(IEnumerator routine) { this.routine = routine; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the routine at once up to its first yield, then once a frame as it asks.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(routine);
            if (!go.activeInHierarchy)
            {
                Debug.Log($"Coroutine couldn't be started because the game object '{go.name}' is inactive!");
                return co;
            }
            coroutines.Add(co);
            Engine.Step(this, co);
            return co;
        }

        /// <summary>Stops only a running coroutine of this very enumerator.</summary>
        public void StopCoroutine(IEnumerator routine) => coroutines.RemoveAll(c => ReferenceEquals(c.routine, routine));
        public void StopCoroutine(Coroutine routine) => coroutines.Remove(routine);
        public void StopAllCoroutines() => coroutines.Clear();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class WaitForEndOfFrame { }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required component here, unlike Unity,
        /// which adds it along with the requested one.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    /// <summary>2D transform: position, scale and rotation about z, in a parent's space.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 pos = position, scale = lossyScale;
                float rot = eulerAngles.z;
                SetParentLocal(value);
                position = pos;
                Vector3 ps = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                eulerAngles = new Vector3(0, 0, rot);
            }
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        internal void SetParentLocal(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        internal Transform root => parentT == null ? this : parentT.root;
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                if (parentT != null) s.Scale(parentT.lossyScale);
                return s;
            }
        }

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, Norm(localEulerAngles.z + (parentT == null ? 0 : parentT.eulerAngles.z)));
            set => localEulerAngles = new Vector3(localEulerAngles.x, localEulerAngles.y, Norm(value.z - (parentT == null ? 0 : parentT.eulerAngles.z)));
        }

        static float Norm(float a)
        {
            a %= 360;
            return a < 0 ? a + 360 : a;
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, o = position;
            Vector3 v = Turn(new Vector3(p.x * s.x, p.y * s.y, p.z * s.z), eulerAngles.z);
            return new Vector3(o.x + v.x, o.y + v.y, o.z + v.z);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, o = position;
            Vector3 v = Turn(new Vector3(p.x - o.x, p.y - o.y, p.z - o.z), -eulerAngles.z);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);

        public void Translate(Vector3 translation, Space relativeTo)
        {
            Vector3 v = relativeTo == Space.Self ? Turn(translation, eulerAngles.z) : translation;
            Vector3 p = position;
            position = new Vector3(p.x + v.x, p.y + v.y, p.z + v.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localEulerAngles = new Vector3(localEulerAngles.x + xAngle, localEulerAngles.y + yAngle, Norm(localEulerAngles.z + zAngle));
    }
}
