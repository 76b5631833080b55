// Stand-in for the Unity engine (UnityEngine): the members that the scripts in src/ call, and the
// player loop that the Unity player runs (frames, Start/Update/LateUpdate, coroutines, scene loads,
// the scene objects that a scene file would hold). Not the engine: nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>
    /// Only Space and A to Z; Unity's KeyCode has many more keys and other numeric values.
    /// </summary>
    public enum KeyCode { None, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only the component types are copied, with fresh default fields and no children;
            // Unity clones the whole object with its field values.
            var template = (original as Component).gameObject;
            var copy = new GameObject(template.name, parent);
            foreach (var component in template.components.Skip(1))
                copy.AddComponent(component.GetType());
            return copy.GetComponent<T>();
        }

        public static void Destroy(Object obj)
        {
            // A Component passed here throws InvalidCastException, and removal is immediate; Unity
            // accepts components and destroys after the current update loop.
            var gameObject = (GameObject)obj;
            gameObject.destroyed = true;
            PlayerLoop.roots.Remove(gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
        }

        public static T FindObjectOfType<T>() where T : Object => PlayerLoop.Components().OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool active = true;
        public Transform transform => (Transform)components[0];

        /// <summary>A new object of the loaded scene.</summary>
        public GameObject(string name) : this(name, null) => PlayerLoop.roots.Add(this);

        /// <summary>A child of parent; with no parent it is in no scene (a prefab's template).</summary>
        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            AddComponent(typeof(RectTransform));
            transform.parent = parent;
            parent?.children.Add(transform);
        }

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Adds a component and fills its fields as a scene file would.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // Unity leaves unassigned reference fields null and calls Awake at once; here they are
            // filled with new objects and Awake is never called.
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.GetValue(component) != null || !field.IsPublic && !field.IsDefined(typeof(SerializeField)))
                    continue;
                var fieldType = field.FieldType;
                if (typeof(MonoBehaviour).IsAssignableFrom(fieldType))
                    field.SetValue(component, new GameObject(fieldType.Name, null).AddComponent(fieldType));
                else if (fieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(fieldType))
                {
                    var child = new GameObject(field.Name, transform);
                    field.SetValue(component, fieldType == typeof(GameObject) ? child
                        : fieldType == typeof(Transform) ? child.transform : child.AddComponent(fieldType));
                }
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public float width { get; private set; }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // The vertical size is dropped.
            if (axis == Axis.Horizontal)
                width = size;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = this };
            PlayerLoop.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => coroutine.done = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        int resumeFrame;
        double resumeTime;

        internal bool Due => !done && PlayerLoop.frame >= resumeFrame && PlayerLoop.time >= resumeTime - 1e-4;

        internal void Step()
        {
            done = !routine.MoveNext();
            resumeFrame = PlayerLoop.frame + 1;
            resumeTime = PlayerLoop.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static float Abs(float value) => Math.Abs(value);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        /// <summary>
        /// Both read the one frame's set, so GetKey is true only on the press frame, not for as
        /// long as the key is held as in Unity.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetKey(KeyCode key) => pressed.Contains(key);
    }

    /// <summary>Kept in a plain text file, one "key=value" a line: $PLAYERPREFS, or ~/.playerprefs.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS")
            ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");

        static Dictionary<string, string> Values => values ??= File.Exists(Path)
            ? File.ReadAllLines(Path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        /// <summary>
        /// A missing key throws KeyNotFoundException here; Unity's GetInt and GetFloat return 0.
        /// </summary>
        public static int GetInt(string key) => int.Parse(Values[key], CultureInfo.InvariantCulture);
        public static float GetFloat(string key) => float.Parse(Values[key], CultureInfo.InvariantCulture);
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void Save() => File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>
    /// What the Unity player does each frame, and the scenes it can load (the builders that the
    /// console player registers in Scenes, standing in for the scene files).
    /// </summary>
    public static class PlayerLoop
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName { get; private set; }
        public static int Loads { get; private set; }
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pending;
        internal static int frame;
        internal static double time;

        public static void Load(string name)
        {
            var build = Scenes[name];
            pending = null;
            roots.Clear();
            coroutines.Clear();
            build();
            SceneName = name;
            Loads++;
        }

        /// <summary>The active objects' components, in scene order.</summary>
        public static List<Component> Components()
        {
            var list = new List<Component>();
            void Walk(GameObject o)
            {
                if (!o.active)
                    return;
                list.AddRange(o.components);
                foreach (var child in o.transform.children.ToList())
                    Walk(child.gameObject);
            }
            roots.ToList().ForEach(Walk);
            return list;
        }

        /// <summary>One frame, with the given keys pressed during it.</summary>
        public static void Frame(params KeyCode[] keys)
        {
            Input.pressed.UnionWith(keys);
            frame++;
            // Every frame lasts a fixed 0.02 scaled seconds, unlike Unity's measured frame time.
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime;
            PhotonNetwork.Dispatch();
            // Start runs even for disabled behaviours; Unity waits until the script is enabled.
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Behaviours().Where(b => b.started && b.enabled))
                Call(behaviour, "Update");
            // Coroutines of an inactive object go on; Unity stops them when the object is
            // deactivated.
            foreach (var coroutine in coroutines.ToList().Where(c => c.Due && !c.owner.gameObject.destroyed))
                Run(coroutine.Step);
            coroutines.RemoveAll(c => c.done);
            foreach (var behaviour in Behaviours().Where(b => b.started && b.enabled))
                Call(behaviour, "LateUpdate");
            Input.pressed.Clear();
            if (pending != null)
                Load(pending);
        }

        static List<MonoBehaviour> Behaviours() => Components().OfType<MonoBehaviour>().ToList();

        static void Call(MonoBehaviour behaviour, string message)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null && !behaviour.gameObject.destroyed)
                Run(() => method.Invoke(behaviour, null));
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.Log(e.InnerException ?? e);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Completes at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) => PlayerLoop.pending = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Button : Behaviour { }

    public class Slider : Behaviour
    {
        /// <summary>
        /// No minValue or maxValue, so any value is kept; Unity clamps it to that range.
        /// </summary>
        public float value;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
