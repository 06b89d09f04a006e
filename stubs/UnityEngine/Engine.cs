// Stand-in for the Unity player: the one scene, the player loop and its services (UnityEngine.Time,
// Input, Touch, PlayerPrefs, Debug, Application, Screen, Handheld, Resources). Engine is not a Unity
// type: it holds the few calls that the host (a test or the example) makes in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>Scaled seconds since the run began.</summary>
        static double time;

        /// <summary>What OnGUI drew in the last frame: the label's text, the texture's name, or "button:" and its text.</summary>
        public static readonly List<(string what, Rect rect)> Drawn = new List<(string, Rect)>();

        /// <summary>
        /// One frame of deltaTime real seconds: Awake for every new component on an active object,
        /// then Start for the enabled ones, physics, Update, due Invokes, coroutines, OnGUI and the
        /// destroys that are due.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = Time.smoothDeltaTime = deltaTime * Time.timeScale;
            Input.BeginFrame();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Send(b, "Awake"); }
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b)) Send(b, "Update");
            time += Time.deltaTime;
            RunInvokes();
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && !(c.routine.Current is WWW www && !www.isDone) && !Step(c.routine))
                    coroutines.Remove(c);
            Drawn.Clear();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b)) Send(b, "OnGUI");
            foreach (var d in destroys.ToList())
                if (d.due <= time + 1e-6 && destroys.Remove(d)) Remove(d.target);
            Input.EndFrame();
            Time.frameCount++;
        }

        /// <summary>Takes the object out of the scene as a prefab asset: found by nothing, never updated.</summary>
        public static void Prefab(GameObject gameObject) => Unload(gameObject);

        /// <summary>The key is down during the next frame.</summary>
        public static void Press(KeyCode key) => Input.pressed.Add(key);

        /// <summary>Puts a finger down, or moves it; position in pixels from the bottom-left.</summary>
        public static void Touch(int finger, Vector2 position) => Input.Touch(finger, position);

        public static void Release(int finger) => Input.Release(finger);

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b);

        static List<MonoBehaviour> Behaviours() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static IEnumerable<T> Live<T>() where T : Component =>
            scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        internal static void Add(GameObject gameObject)
        {
            gameObject.inScene = true;
            scene.Add(gameObject);
        }

        internal static GameObject Find(Func<GameObject, bool> match) => scene.FirstOrDefault(g => g.activeInHierarchy && match(g));

        internal static Object FindObjectOfType(Type type) => Live<Component>().FirstOrDefault(type.IsInstanceOfType);

        /// <summary>Calls the message on every script of the object; argument for a method that takes one.</summary>
        internal static void SendMessage(GameObject gameObject, string message, object argument)
        {
            foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(b, message, argument);
        }

        /// <summary>Calls a method found by name, private ones too; what it throws is printed, as Unity logs it.</summary>
        static void Send(MonoBehaviour b, string name, object argument = null)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                methods[(b.GetType(), name)] = method;
            }
            try
            {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Print(e.InnerException);
            }
        }

        static void Print(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message);

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat) =>
            invokes.Add(new Pending { owner = owner, method = method, due = time + delay, repeat = repeat });

        /// <summary>
        /// Runs the due Invokes in time order. As in Unity, those of a destroyed behaviour or object are
        /// dropped; an inactive or disabled one's still run.
        /// </summary>
        static void RunInvokes()
        {
            for (Pending next; (next = invokes.Where(p => p.due <= time + 1e-6).OrderBy(p => p.due).FirstOrDefault()) != null;)
            {
                invokes.Remove(next);
                if (!next.owner.gameObject.inScene || !next.owner.gameObject.components.Contains(next.owner)) continue;
                if (next.repeat > 0)
                    invokes.Add(new Pending { owner = next.owner, method = next.method, due = next.due + next.repeat, repeat = next.repeat });
                Send(next.owner, next.method);
            }
        }

        /// <summary>Runs the coroutine to its first yield; later steps run once a frame, after the WWW it waits on is done.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(routine)) coroutines.Add((owner, routine));
        }

        static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Print(e);
                return false;
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target != null) destroys.Add((target, time + delay));
        }

        static void Remove(Object target)
        {
            if (target is GameObject gameObject)
            {
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                Unload(gameObject);
            }
            else if (target is Component component)
                component.gameObject.components.Remove(component);
        }

        static void Unload(GameObject gameObject)
        {
            gameObject.inScene = false;
            scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children) Unload(child.gameObject);
        }

        /// <summary>No scenes exist here: every object of the scene goes, with pending Invokes and coroutines.</summary>
        internal static void LoadLevel(int index)
        {
            foreach (GameObject gameObject in scene) gameObject.inScene = false;
            scene.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            Application.loadedLevel = index;
            Console.WriteLine("Loading level " + index);
        }

        /// <summary>Copies the object, its children and every component, fields and all, into the scene.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            foreach (Component component in copies.Values.OfType<Component>())
                for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object mapped))
                            field.SetValue(component, mapped);
            copy.transform.parentTransform = null;
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = (GameObject)original.Clone();
            copy.name = original.name + (copies.Count == 0 ? "(Clone)" : "");
            copies[original] = copy;
            copy.components = new List<Component>();
            foreach (Component component in original.components)
            {
                Component c = (Component)component.Clone();
                c.gameObject = copy;
                if (c is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(c);
                copies[component] = c;
            }
            copy.transform = (Transform)copies[original.transform];
            copy.transform.children = new List<Transform>();
            Add(copy);
            foreach (Transform child in original.transform.children)
                copy.transform.children.Add(Copy(child.gameObject, copies).transform);
            return copy;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();

        public static Touch[] touches { get; private set; } = new Touch[0];

        /// <summary>A key pressed or a touch begun this frame.</summary>
        public static bool anyKeyDown => down.Count > 0 || touches.Any(t => t.phase == TouchPhase.Began);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void Touch(int finger, Vector2 position)
        {
            if (fingers.TryGetValue(finger, out Touch t) && t.phase != TouchPhase.Ended)
            {
                t.deltaPosition += position - t.position;
                t.position = position;
                if (t.phase != TouchPhase.Began) t.phase = TouchPhase.Moved;
            }
            else
                t = new Touch { fingerId = finger, position = position, phase = TouchPhase.Began };
            fingers[finger] = t;
        }

        internal static void Release(int finger)
        {
            if (!fingers.TryGetValue(finger, out Touch t)) return;
            t.phase = TouchPhase.Ended;
            fingers[finger] = t;
        }

        internal static void BeginFrame()
        {
            touches = fingers.Values.ToArray();
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            foreach (Touch t in touches)
                if (t.phase == TouchPhase.Ended) fingers.Remove(t.fingerId);
                else fingers[t.fingerId] = new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary };
            down.Clear();
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>The host sets both when it builds a scene.</summary>
        public static int loadedLevel { get; set; }
        public static string loadedLevelName { get; set; } = "";

        public static void LoadLevel(int index) => Engine.LoadLevel(index);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum AndroidActivityIndicatorStyle { Large }

    /// <summary>The device's loading spinner: printed, not shown.</summary>
    public static class Handheld
    {
        static AndroidActivityIndicatorStyle style;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle value) => style = value;
        public static void StartActivityIndicator() => Console.WriteLine("Activity indicator shows (" + style + ")");
    }

    public static class Resources
    {
        /// <summary>A Texture named path when Resources/path.png lies beside the build output, else null.</summary>
        public static Object Load(string path) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture { name = path } : null;
    }
}
