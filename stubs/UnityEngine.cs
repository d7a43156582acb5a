// Stand-in for the Unity engine (UnityEngine). Unity is a host program and is not rebuilt here: this is a
// plain runtime that lets the game's scripts run on .NET. Game objects and components, messages called by
// name, coroutines, invokes and destroys on simulated game time, and PlayerPrefs kept in a file.
// Engine is not Unity's own: it is the part that the host uses to start a scene and run its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const double frameTime = 0.01;
        const double fixedTime = 0.02, epsilon = 1e-6;

        public static List<GameObject> objects = new List<GameObject>();
        public static bool started;
        static long frame, fixedSteps;
        static List<Timer> timers = new List<Timer>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Timer
        {
            public MonoBehaviour owner;
            public GameObject doomed;
            public string method;
            public IEnumerator routine;
            public double at;
            public float repeat;
            public long frame;
        }

        static double Now { get { return frame * frameTime; } }

        /// <summary>Unloads the scene: OnDestroy on every component that woke, then nothing is left.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awake)
                        Call(mb, "OnDestroy");
            objects.Clear();
            timers.Clear();
            LeanTween.tweens.Clear();
            started = false;
            frame = 0;
            fixedSteps = 0;
            Time.time = 0;
            Input.heldKey = KeyCode.None;
        }

        /// <summary>Wakes the scene as Unity does when it loads one: Awake and OnEnable on every active component.</summary>
        public static void Start()
        {
            started = true;
            foreach (GameObject go in objects.ToArray())
                go.Wake();
        }

        public static void Run(double seconds)
        {
            for (long i = (long)Math.Round(seconds / frameTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.time = (float)Now;
            Time.deltaTime = (float)frameTime;
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.gameObject.live)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            while ((fixedSteps + 1) * fixedTime <= Now + epsilon)
            {
                fixedSteps++;
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.started && mb.gameObject.live)
                        Call(mb, "FixedUpdate");
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.gameObject.live)
                    Call(mb, "Update");
            foreach (Timer t in timers.ToArray())
            {
                if (t.frame >= frame || t.at > Now + epsilon || !timers.Remove(t))
                    continue;
                if (t.doomed != null)
                    Remove(t.doomed);
                else if (!t.owner.gameObject.inScene)
                    continue;
                else if (t.routine != null)
                    Step(t.owner, t.routine);
                else
                {
                    if (t.repeat > 0)
                    {
                        t.at += t.repeat;
                        t.frame = frame;
                        timers.Add(t);
                    }
                    Call(t.owner, t.method);
                }
            }
            LeanTween.Update((float)frameTime);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.live)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && mb.awake)
                            list.Add(mb);
            return list;
        }

        /// <summary>Calls a message by name, public or private, logging what it throws as Unity does.</summary>
        public static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m;
            if (!methods.TryGetValue((c.GetType(), name), out m))
                methods[(c.GetType(), name)] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                if (m != null)
                    m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        static void Log(Exception e)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message);
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Log(e);
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            timers.Add(new Timer { owner = owner, routine = routine, at = Now + (wait == null ? 0 : wait.seconds), frame = frame });
        }

        internal static void Schedule(MonoBehaviour owner, string method, GameObject doomed, float time, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, doomed = doomed, at = Now + time, repeat = repeat, frame = frame });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => t.owner == owner && t.method == method);
        }

        /// <summary>Takes an object out of the scene: destroyed, or kept aside as a prefab.</summary>
        public static void Remove(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            go.transform.parent = null;
            foreach (Transform child in go.transform.children.ToArray())
                Remove(child.gameObject);
        }

        /// <summary>The fields of a component's own classes, as the inspector and Instantiate see them.</summary>
        public static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return list;
        }

        internal static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { layer = source.layer, active = source.active };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.components)
                if (!(c is Transform))
                    copies[c] = copy.Add(c.GetType());
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            return copy;
        }

        internal static object Remap(object value, Dictionary<Object, Object> copies)
        {
            Object copy;
            if (value is Object o && copies.TryGetValue(o, out copy))
                return copy;
            if (value is Object[] array)
            {
                Object[] mapped = (Object[])Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    mapped[i] = (Object)Remap(array[i], copies);
                return mapped;
            }
            return value;
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// The argument is cast to GameObject, so a component cannot be destroyed here, and with no
        /// delay the object leaves the scene at once without OnDestroy; Unity also destroys
        /// components, defers removal to the end of the frame and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0)
                Engine.Schedule(null, null, (GameObject)obj, t, 0);
            else
                Engine.Remove((GameObject)obj);
        }

        /// <summary>Copies the object with its children and components, references inside the copy pointing at the copy.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is never read in this stub, unlike Unity, which gives it to
            // the clone.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject root = Engine.Copy(source, copies);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Transform t)
                    ((Transform)pair.Value).position = t.position - source.transform.position + position;
                else if (pair.Key is Component c)
                    foreach (FieldInfo f in Engine.Fields(c.GetType()))
                        f.SetValue(pair.Value, Engine.Remap(f.GetValue(c), copies));
            }
            foreach (Object copy in copies.Values)
                if (copy is GameObject go)
                    go.Wake();
            return (T)copies[original];
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
                if (go.activeSelf)
                    found.AddRange(go.GetComponents<T>());
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, inScene = true;
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        internal bool live { get { return active && inScene; } }

        internal Component Add(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            Component c = Add(type);
            if (c is MonoBehaviour mb && Engine.started && live)
                mb.Activate();
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T found = active ? GetComponent<T>() : default(T);
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>
        /// Only this object's own components get OnEnable or OnDisable here; in Unity the
        /// components of its children are enabled or disabled with it.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (!Engine.started || !inScene)
                return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (value)
                        mb.Activate();
                    else if (mb.awake)
                        Engine.Call(mb, "OnDisable");
                }
        }

        internal void Wake()
        {
            if (Engine.started && live)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.awake)
                        mb.Activate();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour)
                    Engine.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeSelf && go.name == name)
                    return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        /// <summary>World position; a child keeps it when its parent changes.</summary>
        public Vector3 position { get; set; }

        /// <summary>
        /// Positions here are world values that no parent move changes, so moving a parent leaves
        /// its children in place, unlike Unity, where children follow their parent.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        internal void Activate()
        {
            if (!awake)
            {
                awake = true;
                Engine.Call(this, "Awake");
            }
            Engine.Call(this, "OnEnable");
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, null, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(this, methodName, null, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Cancel(this, methodName);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Gives the default struct with every component zero, unlike Unity's identity, whose w is
        /// 1.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Only logs the clip's name; no sound plays.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Playing " + clip.name);
        }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
    }

    public class ParticleSystem : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        /// <summary>The key that the host holds for this frame.</summary>
        public static KeyCode heldKey;

        /// <summary>
        /// Only one key can be held at a time here, unlike Unity, which tracks each key separately.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return key == heldKey;
        }
    }

    public struct LayerMask
    {
        /// <summary>
        /// A fixed table of two names in this stub; Unity looks names up in the project's layer
        /// settings.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return layerName == "Grass" ? 8 : layerName == "Default" ? 0 : -1;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>Where PlayerPrefs and the save file are kept: save/ in the current folder.</summary>
        public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
        public static string streamingAssetsPath { get { return AppContext.BaseDirectory; } }
        public static event Action quitting;

        /// <summary>
        /// Only logs the address; nothing opens.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        /// <summary>
        /// Only raises quitting and the program keeps running, unlike a Unity player, which exits.
        /// </summary>
        public static void Quit()
        {
            if (quitting != null)
                quitting();
        }
    }

    /// <summary>Kept as key=value lines in prefs.txt under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        static Dictionary<string, int> Values()
        {
            if (loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                        values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Writes the whole file at every call, whereas Unity writes to disk on Save or when the
        /// application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextArea : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class Header : Attribute
    {
        public Header(string header)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;

        /// <summary>Kept between 0 and 1, as Unity does.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
