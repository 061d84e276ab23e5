// Stand-in for the Unity engine: not Unity, only the members that the game's scripts call, run
// by a plain frame loop (Engine) that the host steps. Nothing is drawn and nothing is simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of every engine object. A destroyed object compares equal to null and is false, as in Unity.</summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// SetActive only flips the flag here, and no OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Unity runs Awake and OnEnable inside AddComponent on an active object. A component added
        /// here runs nothing until its Start on the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Not called by the scripts: the host finds an object by name with it, as Unity's does.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that no object carries gives an empty array here, while Unity throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        /// <summary>Calls the method, public or not, on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            var receivers = components.OfType<MonoBehaviour>().Where(b => b.Method(methodName) != null).ToList();
            if (receivers.Count == 0)
            {
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
            }
            receivers.ForEach(b => b.Call(methodName, value));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// Here position is a plain value that ignores parent. In Unity it is the world position,
        /// combined through the parents.
        /// </summary>
        public Vector3 position;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class Collider : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName, null));
        public void StopAllCoroutines() => Engine.StopCoroutines(this);

        internal MethodInfo Method(string name) =>
            GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal object Call(string name, object value)
        {
            var method = Method(name);
            var parameters = method?.GetParameters();
            try
            {
                return method?.Invoke(this, parameters.Length == 0 ? null
                    : new[] { value ?? (parameters[0].HasDefaultValue ? parameters[0].DefaultValue : null) });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// The stand-in's own entry, not Unity's: the host registers the build list with a builder for each
    /// scene, and steps frames. A frame runs pending Starts, Updates, coroutines, then a pending scene load.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int startFrame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> buildList = new List<string>();
        internal static string activeScene = "";
        internal static string pendingScene;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Action> nextFrame = new List<Action>();
        static double time;
        static int frame;

        /// <summary>Adds a scene to the build list, at the next index, with the code that builds its objects.</summary>
        public static void AddScene(string name, Action build)
        {
            buildList.Add(name);
            builders[name] = build;
        }

        /// <summary>The objects of the loaded scene, active or not.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Frame()
        {
            frame++;
            time += Time.deltaTime;
            var later = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (var action in later)
            {
                Guard(action);
            }
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (var b in behaviours.Where(b => !b.started && b.isActiveAndEnabled))
            {
                b.started = true;
                Guard(() => b.Call("Start", null));
            }
            foreach (var b in behaviours.Where(b => b.started && b.isActiveAndEnabled))
            {
                Guard(() => b.Call("Update", null));
            }
            foreach (var r in routines.ToArray())
            {
                if (r.startFrame < frame && time + 1e-9 >= r.resumeAt)
                {
                    Guard(() => Step(r));
                }
            }
            if (pendingScene != null)
            {
                Load();
            }
        }

        /// <summary>Runs the action on the next frame, for the services' callbacks.</summary>
        internal static void Later(Action action) => nextFrame.Add(action);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) =>
            Step(new Routine { owner = owner, body = body });

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.owner || !r.body.MoveNext())
            {
                return;
            }
            r.startFrame = frame;
            r.resumeAt = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(r);
        }

        static void Load()
        {
            var name = pendingScene;
            pendingScene = null;
            foreach (var o in objects.ToArray())
            {
                foreach (var b in o.components.OfType<MonoBehaviour>())
                {
                    Guard(() => b.Call("OnDestroy", null));
                }
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            activeScene = name;
            builders[name]();
        }

        /// <summary>A script's exception is logged and the frame goes on, as in Unity.</summary>
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Each frame is a fixed step of timeScale / 60, not Unity's measured frame time. So 60
        /// frames make one second at timeScale 1, and timeScale 0 stops time and every
        /// WaitForSeconds.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void LoadLevel(int index) => Engine.pendingScene = Engine.buildList[index];
        /// <summary>Building a scene takes no time here, so the load ends with this frame.</summary>
        public static void LoadLevelAsync(int index) => LoadLevel(index);
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this run, while Unity saves PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    /// <summary>An asset is found when a file of its name, with any extension, lies in Resources beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
            {
                return null;
            }
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = path;
            return asset;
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
        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Color { }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }
    public class Canvas : Behaviour { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or a Play without a clip. In Unity it turns false when
        /// the clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class Animation : Behaviour
    {
        /// <summary>The stand-in's own: the name of the clip playing, or null.</summary>
        public string playing { get; private set; }
        /// <summary>
        /// This always returns true and records the name. Unity returns false when the Animation
        /// has no clip of that name.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
        public void CrossFade(string animation) => playing = animation;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
