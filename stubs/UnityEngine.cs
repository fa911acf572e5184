// Stand-in for the Unity engine, which is not on these machines: only the part of UnityEngine that
// the level's scripts call, written from their calls, plus Loop, the host's side that plays the
// engine's frame loop (start, physics, update, invokes, removal). No rendering: copies made, objects
// shown, animation states, sounds, scene loads and the quit are written as Debug.Log lines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public string name { get; set; }
        internal bool Destroyed;

        // A destroyed object compares equal to null and converts to false, as in Unity.
        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.Destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        // The object goes at the end of the frame.
        public static void Destroy(Object obj) { Loop.ToDestroy.Add(obj); }

        // A live copy with its children and components; references into the copied hierarchy point into the copy.
        public static GameObject Instantiate(GameObject original)
        {
            var Map = new Dictionary<Object, Object>();
            GameObject Copy = Clone(original, null, Map);
            foreach (var Pair in Map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = Pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    // Copies every instance field, private and unserialized ones too, while Unity
                    // copies only serialized fields and leaves the rest at their initial values.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(Pair.Value, Remap(f.GetValue(Pair.Key), Map));
                    }
                }
                if (Pair.Value is MonoBehaviour s) s.Started = false;
            }
            Loop.Say(Copy.transform, "appears");
            return Copy;
        }
        static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> Map)
        {
            var Copy = new GameObject(g.name) { tag = g.tag, activeSelf = g.activeSelf };
            Map[g] = Copy;
            Map[g.transform] = Copy.transform;
            Copy.transform.localPosition = parent == null ? g.transform.position : g.transform.localPosition;
            Copy.transform.parent = parent;
            parent?.children.Add(Copy.transform);
            foreach (Component c in g.Components.Skip(1))
            {
                var n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                Copy.Components.Add(n);
                Map[c] = n;
            }
            foreach (Transform child in g.transform.children) Clone(child.gameObject, Copy.transform, Map);
            return Copy;
        }
        static object Remap(object v, Dictionary<Object, Object> Map)
        {
            if (v is Object o && Map.TryGetValue(o, out Object m)) return m;
            if (v is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), Map), i);
                return b;
            }
            return v;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        internal List<Component> Components = new List<Component>();
        // A prefab is an asset outside the scene, and so are its children.
        internal bool Prefab;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Loop.All.Add(this);
            AddComponent<Transform>();
        }
        public Transform transform => (Transform)Components[0];
        public GameObject gameObject => this;
        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;
        internal bool InScene => !Destroyed && !Root.Prefab;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent in this stub, while Unity calls them when an object
            // becomes active or inactive.
            if (value && !activeSelf && InScene) Loop.Say(transform, "shown");
            activeSelf = value;
        }
        /// <summary>
        /// Awake waits for the next Frame in this stub, while Unity calls Awake at once when a
        /// component is added to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            Components.Add(c);
            return c;
        }
        public T GetComponent<T>() { return Components.OfType<T>().FirstOrDefault(); }
        /// <summary>
        /// Inactive children are searched too in this stub, while Unity's GetComponentInChildren()
        /// skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() { return Tree().SelectMany(g => g.Components).OfType<T>().FirstOrDefault(); }
        internal IEnumerable<GameObject> Tree() { return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree())); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, while Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Loop.Live().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Loop.Live().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    // No rotation or scale here: up is the world's up.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public Vector3 up => new Vector3(0, 1, 0);
        public void SetParent(Transform p)
        {
            Vector3 World = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = World;
        }
        public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;
        // Calls the method, private ones too, after that many seconds of scaled time.
        public void Invoke(string methodName, float time) { Loop.Invokes.Add((this, methodName, Time.time + time)); }
    }

    public struct AnimatorStateInfo
    {
        internal string State;
        public bool IsName(string name) { return State == name; }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// The state changes only through Play in this stub, with no controller, clips or
        /// transitions, unlike Unity's Animator.
        /// </summary>
        string State;
        public void Play(string stateName)
        {
            State = stateName;
            Loop.Say(this, "animation " + stateName);
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { State = State }; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Vector2 size;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class LineRenderer : Behaviour { }

    // A collider without a size of its own is a unit box; a sphere counts as its box.
    public class Collider : Behaviour
    {
        internal virtual Vector3 Mid => transform.position;
        internal virtual Vector3 Half => new Vector3(0.5f, 0.5f, 0.5f);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Mid => transform.position + center;
        internal override Vector3 Half => size * 0.5f;
    }

    public class SphereCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip) { Loop.Say(this, "sound " + clip?.name); }
        public void Play() { Loop.Say(this, "music " + clip?.name); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public void Normalize()
        {
            float m = (float)Math.Sqrt(x * x + y * y + z * z);
            this = m > 1e-5f ? this * (1 / m) : new Vector3(0, 0, 0);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Random
    {
        static System.Random R = new System.Random();
        public static void InitState(int seed) { R = new System.Random(seed); }
        // Both ends inclusive for floats; the max is exclusive for ints.
        public static float Range(float min, float max) { return min + (float)(R.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min); }
        public static int Range(int min, int max) { return R.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode? Pressed;
        public static bool GetKeyDown(KeyCode key) { return Pressed == key; }
    }

    public static class Application
    {
        public static void Quit()
        {
            Loop.Quit = true;
            Debug.Log($"{Time.time,8:F2}  quit");
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> Values = new Dictionary<string, int>();
        public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspector : Attribute { }

    // The host's side: it builds scenes with the classes above and runs their frames.
    public static class Loop
    {
        internal static List<GameObject> All = new List<GameObject>();
        internal static List<Object> ToDestroy = new List<Object>();
        internal static List<(MonoBehaviour Target, string Method, float Due)> Invokes = new List<(MonoBehaviour, string, float)>();
        static HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        public static bool Quit;
        public static int? LoadedScene;

        public static GameObject Prefab(string name) { return new GameObject(name) { Prefab = true }; }
        // The key reads as pressed during the next frame.
        public static void Press(KeyCode key) { Input.Pressed = key; }

        public static void Clear()
        {
            All.ForEach(Kill);
            All.Clear();
            ToDestroy.Clear();
            Invokes.Clear();
            Touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Quit = false;
            LoadedScene = null;
        }

        // One frame in Unity's order: Awake and Start, FixedUpdate and physics, Update, due Invokes, removal.
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> Starting = Scripts().Where(s => !s.Started).ToList();
            Starting.ForEach(s => { s.Started = true; Send(s, "Awake"); });
            Starting.ForEach(s => Send(s, "Start"));
            Scripts().ForEach(s => Call(s, "FixedUpdate"));
            Physics();
            Scripts().ForEach(s => Call(s, "Update"));
            foreach (var i in Invokes.Where(i => i.Due <= Time.time + 1e-4f).OrderBy(i => i.Due).ToList())
            {
                Invokes.Remove(i);
                if (i.Target) Send(i.Target, i.Method);
            }
            foreach (Object o in ToDestroy.ToList())
            {
                if (o is GameObject g)
                {
                    foreach (GameObject x in g.Tree()) Kill(x);
                    g.transform.parent?.children.Remove(g.transform);
                }
                o.Destroyed = true;
            }
            ToDestroy.Clear();
            All.RemoveAll(g => g.Destroyed);
            Input.Pressed = null;
        }

        static void Kill(GameObject g)
        {
            g.Destroyed = true;
            g.Components.ForEach(c => c.Destroyed = true);
        }
        internal static IEnumerable<GameObject> Live() { return All.Where(g => g.InScene && g.activeInHierarchy).ToList(); }
        static List<MonoBehaviour> Scripts() { return Live().SelectMany(g => g.Components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList(); }
        static void Call(MonoBehaviour s, string method, params object[] args)
        {
            if (s.Started && s.enabled && !s.Destroyed && s.gameObject.activeInHierarchy) Send(s, method, args);
        }
        static void Send(MonoBehaviour s, string method, params object[] args)
        {
            if (!Methods.TryGetValue((s.GetType(), method), out MethodInfo m))
            {
                m = Methods[(s.GetType(), method)] = s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            m?.Invoke(s, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Bodies move by their velocity; colliders that begin to overlap get OnTriggerEnter on both sides.
        static void Physics()
        {
            foreach (Rigidbody rb in Live().Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null))
            {
                // No gravity is applied in this stub, while a Unity Rigidbody uses gravity by
                // default.
                rb.transform.position = rb.transform.position + rb.velocity * Time.deltaTime;
            }
            List<Collider> Cols = Live().SelectMany(g => g.Components).OfType<Collider>().Where(c => c.enabled).ToList();
            var Now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < Cols.Count; i++)
            {
                for (int j = i + 1; j < Cols.Count; j++)
                {
                    Collider a = Cols[i], b = Cols[j];
                    Vector3 d = a.Mid - b.Mid, h = a.Half + b.Half;
                    // Any two enabled colliders on different objects fire OnTriggerEnter in this
                    // stub, with no isTrigger flag or Rigidbody needed and no push apart, while
                    // Unity needs a Rigidbody and a trigger collider and otherwise resolves the
                    // collision.
                    if (a.gameObject == b.gameObject || Math.Abs(d.x) >= h.x || Math.Abs(d.y) >= h.y || Math.Abs(d.z) >= h.z) continue;
                    Now.Add((a, b));
                    if (Touching.Contains((a, b))) continue;
                    a.gameObject.Components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, "OnTriggerEnter", b));
                    b.gameObject.Components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, "OnTriggerEnter", a));
                }
            }
            Touching = Now;
        }

        // The stand-in's screen: one line with the game time and the object's name.
        internal static void Say(Component c, string what) { Debug.Log($"{Time.time,8:F2}  {c.gameObject.name}: {what}"); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Removes the scene's objects at the end of the frame; the host sees the index and builds that scene.
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject g in Loop.All.Where(g => g.InScene && g.Root == g)) Object.Destroy(g);
            Loop.LoadedScene = sceneBuildIndex;
            Debug.Log($"{Time.time,8:F2}  scene {sceneBuildIndex} loaded");
        }
    }
}
