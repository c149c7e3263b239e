// Stand-in for the Unity engine: objects, components, frames, scene loads, input, audio and UI, as the scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        // The scripts destroy only GameObjects.
        public static void Destroy(Object obj)
        {
            // Destruction is immediate here: the object leaves the scene and OnDestroy runs at
            // once, while Unity waits until the end of the frame. A component passed in throws
            // here, whereas Unity destroys it.
            GameObject go = (GameObject)obj;
            if (go.destroyed)
            {
                return;
            }
            go.destroyed = true;
            Engine.scene.Remove(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.Send("OnDestroy");
            }
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            // The copy gets only the name, the tag and shallow copies of the components. Its
            // transform starts at the origin and children are not copied, unlike Unity, which
            // clones the whole hierarchy with its pose.
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            foreach (Component c in source.components)
            {
                Component k = (Component)c.MemberwiseClone();
                k.started = false;
                copy.Attach(k);
            }
            foreach (Component k in copy.components)
            {
                k.Send("Awake");
            }
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        public readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool active { get => activeSelf; set => activeSelf = value; }

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// Only activeSelf is checked, so an object under an inactive parent is still found, unlike
        /// Unity.
        /// </summary>
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            // Awake depends here on being in the scene, not on being active, whereas Unity delays
            // Awake on an inactive object.
            if (Engine.scene.Contains(this))
            {
                c.Send("Awake");
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Messages are found by name at any access level, in the class or a base class.
        internal void Send(string message)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(this, null);
                    return;
                }
            }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (up != null)
                {
                    up.children.Remove(this);
                }
                up = value;
                if (up != null)
                {
                    up.children.Add(this);
                }
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // Positions ignore scale, which Unity applies.
            get => up == null ? localPosition : up.rotation * localPosition + up.position;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
    }

    // The player loop that the host drives, and the objects of the loaded scenes.
    public static class Engine
    {
        // A prefab is an object that the host takes out of the scene: only Instantiate reads it.
        public static readonly List<GameObject> scene = new List<GameObject>();

        public static void Frame()
        {
            Each(null);
            Each("Update");
            Each("LateUpdate");
            string next = SceneManagement.SceneManager.pending;
            if (next != null)
            {
                SceneManagement.SceneManager.pending = null;
                foreach (GameObject go in scene.ToArray())
                {
                    if (!go.kept)
                    {
                        Object.Destroy(go);
                    }
                }
                Application.loadedLevelName = next;
                SceneManagement.SceneManager.builder(next);
            }
            Input.touches.Clear();
            Input.axes.Clear();
            Input.leftButtonDown = false;
        }

        static void Each(string message)
        {
            foreach (GameObject go in scene.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (!go.activeSelf || go.destroyed)
                    {
                        break;
                    }
                    if (!c.started)
                    {
                        c.started = true;
                        c.Send("Start");
                    }
                    if (message != null)
                    {
                        c.Send(message);
                    }
                }
            }
        }
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // What the host set for the current frame; cleared at its end.
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool leftButtonDown;
        public static Vector3 mousePosition;

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        /// <summary>
        /// Only button 0 can be down here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && leftButtonDown;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioSource : Component
    {
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        // Played at Start, as the host sets fields only after AddComponent's Awake.
        void Start()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        void OnDestroy() => Pause();

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;
    }

    public class Sprite : Object
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string loadedLevelName;
        public static Action quitting;

        public static void Quit() => quitting();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public Image image => GetComponent<Image>();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host builds the named scene's objects; scene files are not written.
        public static Action<string> builder;
        internal static string pending;

        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}
