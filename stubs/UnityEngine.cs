// Stands in for the Unity engine with what src/ and example/ call; Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Compares exactly, unlike Unity, where == also treats vectors that are only approximately
        /// equal as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public struct Color
    {
        public float a;
        /// <summary>
        /// Drops r, g and b and keeps only alpha, unlike Unity's Color, which stores all four
        /// channels.
        /// </summary>
        public Color(float r, float g, float b, float a) => this.a = a;
    }

    public class AnimationCurve
    {
        public Func<float, float> shape;
        public float Evaluate(float time) => shape(time);
    }

    public enum KeyCode { Return }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s per frame, unlike Unity, where deltaTime varies from frame to frame.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    public static class Input
    {
        public static float horizontal, vertical;
        public static KeyCode? down;
        /// <summary>
        /// Any axis name other than Horizontal reads the vertical value, unlike Unity, which throws
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : vertical;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process, unlike Unity, which stores PlayerPrefs
        /// persistently.
        /// </summary>
        static Dictionary<string, int> ints = new();
        public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        public static bool quit;
        /// <summary>
        /// Only sets a flag that the driver loop and tests read, unlike Unity, which closes the
        /// running player.
        /// </summary>
        public static void Quit() => quit = true;
    }

    public class Object
    {
        public static void Destroy(GameObject obj, float t = 0f) => obj.doomed = Engine.frame + (int)MathF.Round(t / Time.deltaTime);
        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            original.components.Skip(1).ToList().ForEach(c => copy.Add((Component)c.MemberwiseClone()));
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public bool activeSelf = true, kept, started;
        public int? doomed;
        public Transform transform;
        public List<Component> components = new();

        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab) Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Send(c, "Awake", null);
            return c;
        }

        /// <summary>
        /// A method that no component has is skipped silently here, unlike Unity, whose SendMessage
        /// reports an error by default.
        /// </summary>
        public void SendMessage(string methodName, object value = null) => components.ToList().ForEach(c => Send(c, methodName, value));

        static void Send(Component c, string methodName, object value)
        {
            var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (Engine.objects.Contains(c.gameObject) && c.gameObject.activeInHierarchy) m?.Invoke(c, value == null ? null : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal List<IEnumerator> routines = new();

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public Transform transform;
    }

    public static class Engine
    {
        public static List<GameObject> objects = new();
        // Whether the floor lies under a point.
        public static Func<Vector3, bool> floor;
        // The build settings, by index.
        public static string[] scenes;
        public static Action<string> build;
        public static string scene, pending;
        internal static int frame;
        static HashSet<(Collider, Collider)> touching = new();

        public static void Load(string scene)
        {
            objects.RemoveAll(g => !g.kept);
            Engine.scene = scene;
            build(scene);
            Start();
        }

        // Before the first Update, and before any click.
        static void Start()
        {
            foreach (var g in objects.Where(g => !g.started && g.activeInHierarchy).ToList())
            {
                g.started = true;
                g.SendMessage("Start");
            }
        }

        public static void Frame()
        {
            Start();
            Each("Update");
            Live<MonoBehaviour>().ForEach(b => b.routines.RemoveAll(r => !r.MoveNext()));
            Each("FixedUpdate");
            foreach (var rb in Live<Rigidbody>())
            {
                Vector3 p = rb.transform.position + rb.velocity * Time.deltaTime;
                if (floor(p) && rb.transform.position.y >= 0 && p.y <= 0) p.y = rb.velocity.y = 0;
                else rb.velocity.y -= 9.81f * Time.deltaTime;
                rb.transform.position = p;
            }
            var colliders = Live<Collider>();
            var before = touching;
            touching = colliders.SelectMany(a => colliders.Where(b => a != b && (a.transform.position - b.transform.position).magnitude < 1).Select(b => (a, b))).ToHashSet();
            foreach (var (a, b) in touching.Except(before))
            {
                if (a.isTrigger || b.isTrigger) a.gameObject.SendMessage("OnTriggerEnter", b);
                else a.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = b.transform });
            }
            Each("LateUpdate");
            objects.RemoveAll(g => g.doomed <= frame);
            frame++;
            Input.down = null;
            if (pending != null) Load(pending);
            pending = null;
        }

        static void Each(string methodName) => objects.ToList().ForEach(g => g.SendMessage(methodName));
        static List<T> Live<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;

        public void Click()
        {
            if (interactable) onClick();
        }
    }

    public class Image : Component
    {
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = Engine.scenes[sceneBuildIndex];
    }
}
