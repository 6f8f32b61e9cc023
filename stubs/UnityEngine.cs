// Stand-in for the Unity engine (UnityEngine), which is not on these machines and is not rebuilt.
// Only the members the game's scripts call, plus the host side (Engine) that example/ drives:
// scenes, frames, start/update callbacks, coroutines, scaled time, input and PlayerPrefs.
// No physics, rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // The cast makes destroying a component throw InvalidCastException in this stub,
            // whereas Unity destroys just that component.
            Engine.destroyQueue.Add(new KeyValuePair<GameObject, double>((GameObject)obj, Engine.clock + t));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool enabledState, started;

        /// <summary>
        /// Returns nothing in this stub, whereas Unity returns a Coroutine that can be passed to
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, it = routine });
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: moving a parent does not move its children in this stub, whereas in Unity
        /// position is world space and children follow their parent.
        /// </summary>
        public Vector3 position;
        Vector3 angles;
        public Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localEulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = localEulerAngles }; }
            set { localEulerAngles = value.eulerAngles; }
        }

        public int childCount { get { return children.Count; } }

        static float Wrap(float a)
        {
            a %= 360;
            return a < 0 ? a + 360 : a + 0;
        }

        public void Rotate(float x, float y, float z)
        {
            localEulerAngles = new Vector3(angles.x + x, angles.y + y, angles.z + z);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this);
            parent = p;
            if (p != null) p.children.Add(this);
            Engine.Refresh(gameObject);
        }
    }

    public class Light : Component { public float intensity = 1; }
    public class Rigidbody : Component { public bool freezeRotation; }
    public class MeshRenderer : Component { public Material material; }
    public class Material : Object { public Material(string name) { this.name = name; } }
    public class AudioClip : Object { }
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = "snapshot" };
        }
    }

    public class AudioSource : Component
    {
        public bool mute;
        public void PlayOneShot(AudioClip clip) { }
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        public readonly int width, height;
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class Collision
    {
        public GameObject gameObject;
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
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Quaternion { public Vector3 eulerAngles; }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspector : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public enum KeyCode { Escape }

    public static class Time
    {
        internal static float frameTime;
        public static float timeScale = 1;
        public static float deltaTime { get { return frameTime * timeScale; } }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0;
        }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> store = new SortedDictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return store.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { store[key] = value; }
        public static void DeleteAll() { store.Clear(); }
        public static IEnumerable<KeyValuePair<string, int>> Entries() { return store.ToList(); }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight;
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    /// <summary>
    /// The host's side: what Unity's player loop does, driven by example/.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator it;
            public double resumeAt;
            public bool endOfFrame;
            public int frame;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static Action<string> sceneLoaded;
        public static bool quit;
        internal static double clock;
        internal static readonly List<KeyValuePair<GameObject, double>> destroyQueue = new List<KeyValuePair<GameObject, double>>();
        internal static string pendingScene;
        static readonly List<Routine> routines = new List<Routine>();
        static int frameCount;
        static bool building;

        public static void Load(string name)
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            routines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            building = true;
            scenes[name]();
            building = false;
            if (sceneLoaded != null) sceneLoaded(name);
            foreach (GameObject g in objects.ToList()) Refresh(g);
        }

        public static void Frame(float dt)
        {
            frameCount++;
            Time.frameTime = dt;
            clock += Time.deltaTime;
            // Awake is never called in this stub, whereas Unity calls it when an object first
            // becomes active, before OnEnable and Start.
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
                if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in all)
                if (b.started && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && !r.endOfFrame && r.frame < frameCount && clock >= r.resumeAt - 1e-6) Step(r);
            foreach (MonoBehaviour b in all)
                if (b.started && b.gameObject.activeInHierarchy) Call(b, "LateUpdate");
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.endOfFrame) Step(r);
            foreach (KeyValuePair<GameObject, double> d in destroyQueue.ToList())
                if (clock >= d.Value - 1e-6) { destroyQueue.Remove(d); Kill(d.Key); }
            Input.keysDown.Clear();
            Input.axes.Clear();
            if (pendingScene != null) Load(pendingScene);
        }

        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        public static void Collide(GameObject obj, string tag)
        {
            GameObject other = new GameObject(tag) { tag = tag };
            objects.Remove(other);
            foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>().ToList())
                Call(b, "OnCollisionEnter", new Collision { gameObject = other });
        }

        /// <summary>
        /// Calls a script's method as Unity would, printing what it throws.
        /// </summary>
        public static void Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Log(b, method, e.InnerException); }
        }

        static void Log(MonoBehaviour b, string method, Exception e)
        {
            Console.WriteLine(b.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Step(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.it.MoveNext()) return;
            }
            catch (Exception e)
            {
                Log(r.owner, "coroutine", e);
                return;
            }
            if (!r.owner.gameObject.activeInHierarchy) return;
            WaitForSeconds w = r.it.Current as WaitForSeconds;
            r.endOfFrame = r.it.Current is WaitForEndOfFrame;
            r.resumeAt = w != null ? clock + w.seconds : 0;
            r.frame = frameCount;
            routines.Add(r);
        }

        /// <summary>
        /// Runs OnEnable or OnDisable on the scripts of obj and its children whose active state changed.
        /// </summary>
        internal static void Refresh(GameObject obj)
        {
            if (building) return;
            foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>().ToList())
            {
                bool on = obj.activeInHierarchy;
                if (on == b.enabledState) continue;
                b.enabledState = on;
                if (!on) routines.RemoveAll(r => r.owner == b);
                Call(b, on ? "OnEnable" : "OnDisable");
            }
            for (int i = 0; i < obj.transform.childCount; i++) Refresh(obj.transform.GetChild(i).gameObject);
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            g.destroyed = true;
            Refresh(g);
            foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            foreach (Component c in g.components) c.destroyed = true;
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            objects.Remove(g);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Unity finishes loading on the next frame; here at the end of the current one.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    /// <summary>
    /// Setting value is neither clamped to maxValue nor does it raise any change event in this
    /// stub, whereas Unity's Slider clamps the value and fires onValueChanged.
    /// </summary>
    public class Slider : Component { public float value, maxValue = 1; }
    public class Image : Component { public Sprite sprite; }
    public class Button : Component { public bool interactable = true; }
}

namespace UnityEngine.Advertisements { }
namespace UnityEngine.Networking { }
