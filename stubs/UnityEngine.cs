// Stand-in for the Unity engine, which can't be had here: a plain copy of just the members that the
// game's scripts and the example host call, each doing the plain thing, and the engine's own loop
// (the loaded scene and one frame at a time). It draws, plays and simulates nothing more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop: the loaded scene's objects, the loader that the host registers to build a
    /// scene by name, and one frame of Start, Update, FixedUpdate and rigidbody motion.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        public static string sceneName;
        public static Action<string> loader;
        public static bool quit;

        public static void Load(string name)
        {
            scene = new List<GameObject>();
            sceneName = name;
            loader(name);
        }

        public static void Frame()
        {
            var objects = scene.ToArray();
            foreach (var script in Scripts(objects))
            {
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            // Unity runs FixedUpdate on its own fixed timestep, before Update and possibly zero or
            // several times a frame; here each active script gets Update then FixedUpdate exactly
            // once.
            foreach (var script in Scripts(objects))
            {
                Call(script, "Update");
                Call(script, "FixedUpdate");
            }
            foreach (var obj in scene.ToArray())
            {
                var body = obj.GetComponent<Rigidbody>();
                if (obj.activeSelf && body != null)
                {
                    obj.transform.position += body.velocity * Time.deltaTime;
                }
            }
            Input.keys.Clear();
        }

        static IEnumerable<MonoBehaviour> Scripts(GameObject[] objects)
        {
            foreach (var obj in objects)
            {
                foreach (var component in obj.components.ToArray())
                {
                    if (obj.activeSelf && component is MonoBehaviour script)
                    {
                        yield return script;
                    }
                }
            }
        }

        internal static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>A copy of the object with copies of its components, put into the loaded scene.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (var component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                // MemberwiseClone copies fields shallowly, so a cloned script shares array and
                // list fields with the original, and children are not cloned; Unity copies
                // serialized fields and children.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour script)
                {
                    script.started = false;
                }
                copy.components.Add(clone);
            }
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            // Unity destroys the object after the current update, and later uses of it then fail;
            // this stub only drops it from the scene list at once, and the object stays usable.
            Engine.scene.Remove(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws for a tag that the project does not
        /// define.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            return components.Find(component => component.GetType().Name == type);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method on each component that has it, as collisions are delivered.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no component receives is dropped silently here; Unity by default
            // reports an error when there is no receiver.
            foreach (var component in components.ToArray())
            {
                Engine.Call(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>The stand-in has no clock to wait on, so a routine runs to its end at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }

        /// <summary>Runs the script's routine of that name, as the named form of StartCoroutine does.</summary>
        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
        }

        /// <summary>No routine is ever left running, so there is nothing to stop.</summary>
        public void StopCoroutine(string methodName)
        {
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionY = 1,
        FreezeRotationX = 2,
        FreezeRotationY = 4,
        FreezeRotationZ = 8,
        FreezeRotation = FreezeRotationX | FreezeRotationY | FreezeRotationZ
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public Transform transform;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        /// <summary>There is no sound here: the clip is only kept.</summary>
        public void Play()
        {
        }
    }

    public class Animator : Component
    {
        public string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    public class Camera : Component
    {
        public float orthographicSize;
        public float aspect;

        public static Camera main
        {
            get
            {
                var camera = Engine.scene.Find(obj => obj.tag == "MainCamera");
                return camera?.GetComponent<Camera>();
            }
        }
    }

    public class Sprite : Object
    {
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

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }
    }

    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color yellow => new Color(1, 1, 0);
        public static Color green => new Color(0, 1, 0);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max is never returned here, unlike Unity's float Range,
            // which can return max.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60f;
    }

    public enum KeyCode
    {
        Escape,
        R
    }

    /// <summary>What the host's part sets: the tilt, the axes, and the keys pressed for the next frame.</summary>
    public static class Input
    {
        public static Vector3 acceleration;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out var value) ? value : 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            // This reports the same keys as GetKeyDown, so a press also counts as a release in
            // that frame; Unity reports a release only in the frame the key is let go.
            return keys.Contains(key);
        }
    }

    /// <summary>Kept in memory for one run of the program.</summary>
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return saved.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
        }

        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            saved.Clear();
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Engine.Load(name);
        }

        public static void Quit()
        {
            Engine.quit = true;
        }

        /// <summary>Prints the address and opens nothing.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }
    }
}
