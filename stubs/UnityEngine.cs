// Stand-in for the Unity engine: not Unity, only the members the game's scripts call, plus the
// host's part (Engine) that builds scenes, runs frames and sends the messages Unity would send.
// No drawing and no physics beyond the overlap of 2D boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, Quaternion.identity);

        /// <summary>
        /// Only this object's own components are cloned, not its children, unlike Unity, which
        /// copies the whole hierarchy; private fields keep the original's values here, whereas
        /// Unity copies only serialized fields.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            clone.SetActive(original.activeSelf);
            clone.transform.position = position;
            clone.transform.localScale = original.transform.localScale;
            foreach (var part in original.Components)
                clone.Components.Add((Component)part.MemberwiseClone());
            foreach (var part in clone.Components)
            {
                part.gameObject = clone;
                if (part is MonoBehaviour script) script.started = false;
                for (var type = part.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(part);
                        if (value is IList && value.GetType().IsGenericType)
                            field.SetValue(part, Activator.CreateInstance(value.GetType(), value));
                        else if (value == original)
                            field.SetValue(part, clone);
                        else if (value == original.transform)
                            field.SetValue(part, clone.transform);
                        else if (value is Component own && own.gameObject == original)
                            field.SetValue(part, clone.Components[original.Components.IndexOf(own)]);
                    }
            }
            Engine.Send(clone, "Awake");
            return clone;
        }

        public static void Destroy(GameObject obj, float t = 0f) => Engine.Doomed[obj] = Time.time + t;
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        public readonly List<Component> Components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        /// <summary>
        /// Only the flag changes; no OnEnable or OnDisable is sent, as Unity would send.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>()
        {
            foreach (var part in Components)
                if (part is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is called here, unlike Unity, which runs Awake as soon as a script is added
            // to an active object; for scene builders Engine.Load sends it afterwards.
            var part = new T { gameObject = this };
            Components.Add(part);
            return part;
        }

        /// <summary>
        /// A method no script has is skipped silently, while Unity's SendMessage logs an error when
        /// nothing receives it.
        /// </summary>
        public void SendMessage(string methodName) => Engine.Send(this, methodName);

        /// <summary>
        /// Only activeSelf is checked; Unity's Find also skips objects whose parent is inactive.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.activeSelf && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal new object MemberwiseClone() => base.MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // Parents' rotation and scale are ignored here; Unity applies both.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform root => parent == null ? this : parent.root;

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent = newParent;
            position = world;
        }

        public void Translate(Vector3 translation) => localPosition = localPosition + translation;
    }

    public class SpriteRenderer : Component { public Color color = new Color(1f, 1f, 1f, 1f); }
    public class Material { public int renderQueue = 2000; }
    public class MeshRenderer : Component { public Material material = new Material(); }
    public class AudioSource : Behaviour { public int Played; public void Play() => Played++; }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1f, 1f); public Vector2 offset; }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0f, 0f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : zero;
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        /// <summary>
        /// Exact comparison, unlike Unity, which treats nearly equal vectors as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object other) => other is Vector2 v && this == v;
        public override int GetHashCode() => (x, y).GetHashCode();
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1f, 0f, 0f);
        public static Vector3 down => new Vector3(0f, -1f, 0f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0f, 1f);
    }

    public struct Quaternion { public static Quaternion identity => new Quaternion(); }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float FrameTime = 1f / 60f;
        public static float timeScale = 1f;
        public static float time;
        /// <summary>
        /// Every frame lasts exactly 1/60 second times timeScale, where Unity measures the real
        /// frame time.
        /// </summary>
        public static float deltaTime => FrameTime * timeScale;
    }

    public enum KeyCode { Escape, Space }

    /// <summary>Input as the host sets it; the one-frame flags are cleared after each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool MouseDown, MouseUp;
        public static int touchCount;
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static readonly HashSet<string> Buttons = new HashSet<string>(), ButtonsDown = new HashSet<string>();

        public static bool GetMouseButtonDown(int button) => button == 0 && MouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && MouseUp;
        public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);
        /// <summary>
        /// An unknown axis gives 0 here, and an unknown button gives false, while Unity throws for
        /// names not set up in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => Axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetButton(string buttonName) => Buttons.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => ButtonsDown.Contains(buttonName);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, not written to disk as in Unity.
        /// </summary>
        public static readonly SortedDictionary<string, int> Saved = new SortedDictionary<string, int>();
        public static int GetInt(string key) => Saved.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Saved[key] = value;
        public static void DeleteAll() => Saved.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool HasQuit;
        public static void Quit() => HasQuit = true;
    }

    /// <summary>The host's part: the loaded scene, its builders, and one frame step.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string LoadedScene, PendingScene;
        internal static readonly Dictionary<GameObject, float> Doomed = new Dictionary<GameObject, float>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Keeps an object out of the scene, as a prefab.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            Objects.Remove(obj);
            return obj;
        }

        /// <summary>Clears the scene and builds the named one, where a builder is known.</summary>
        public static void Load(string scene)
        {
            Objects.Clear();
            Doomed.Clear();
            touching.Clear();
            LoadedScene = scene;
            if (Scenes.TryGetValue(scene, out Action build)) build();
            // Awake also goes to inactive objects such as PauseImage, which Unity would not wake
            // until they are activated.
            foreach (var obj in Objects.ToArray()) Send(obj, "Awake");
        }

        public static void Step()
        {
            var live = Objects.ToArray();
            foreach (var obj in live.Where(o => o.activeSelf))
                foreach (var script in obj.Components.OfType<MonoBehaviour>().Where(s => !s.started).ToArray())
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            Triggers();
            // Disabled scripts still get Start, Update and LateUpdate here; Unity skips them while
            // disabled.
            foreach (string message in new[] { "Update", "LateUpdate" })
                foreach (var obj in live.Where(o => o.activeSelf))
                    foreach (var script in obj.Components.OfType<MonoBehaviour>().Where(s => s.started).ToArray())
                        Call(script, message, null);
            Time.time += Time.deltaTime;
            foreach (var obj in Doomed.Where(d => d.Value <= Time.time).Select(d => d.Key).ToArray())
            {
                Doomed.Remove(obj);
                Objects.Remove(obj);
            }
            if (PendingScene != null)
            {
                string scene = PendingScene;
                PendingScene = null;
                Console.WriteLine("scene " + scene);
                Load(scene);
            }
            Input.MouseDown = Input.MouseUp = false;
            Input.KeysDown.Clear();
            Input.ButtonsDown.Clear();
        }

        static bool Live(BoxCollider2D box) => box.enabled && box.gameObject.activeSelf && Objects.Contains(box.gameObject);

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position + a.offset, pb = b.transform.position + b.offset;
            return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
        }

        /// <summary>Enter, stay and exit between overlapping boxes; a box turned off or removed sends no exit.</summary>
        static void Triggers()
        {
            // Any two overlapping boxes trigger, with no Rigidbody2D or isTrigger needed as in
            // Unity.
            var boxes = Objects.SelectMany(o => o.Components.OfType<BoxCollider2D>()).Where(Live).ToArray();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if (boxes[i].transform.root != boxes[j].transform.root && Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach (var pair in now)
                Trigger(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                Trigger(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Trigger((BoxCollider2D a, BoxCollider2D b) pair, string message)
        {
            if (Live(pair.a) && Live(pair.b)) Send(pair.a.gameObject, message, pair.b);
            if (Live(pair.a) && Live(pair.b)) Send(pair.b.gameObject, message, pair.a);
        }

        /// <summary>Calls the named method, public or private, on each script of the object.</summary>
        public static void Send(GameObject obj, string message, Collider2D other = null)
        {
            foreach (var script in obj.Components.OfType<MonoBehaviour>().ToArray())
                Call(script, message, other);
        }

        static void Call(MonoBehaviour script, string message, Collider2D other)
        {
            var key = (script.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, other == null ? Type.EmptyTypes : new[] { typeof(Collider2D) }, null);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, other == null ? null : new object[] { other }, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Color color = new Color(1f, 1f, 1f, 1f); }
    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.PendingScene = sceneName;
    }
}
