// Stand-in for the Unity engine (namespace UnityEngine): not Unity, only the part of it that the
// game's scripts, the start and the tests call. The frame loop is in UnityEngine.SceneManagement.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => (object)a == b || Dead(a) && Dead(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        /// <summary>Active objects of the scene and the components on them, in the order made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.scene.Where(g => g.activeSelf)
                .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { activeSelf = original.activeSelf };
            copy.components = original.components.Select(c => c.CloneTo(copy)).ToList();
            return copy;
        }

        /// <summary>
        /// Destruction takes effect at once here and calls no OnDisable or OnDestroy, whereas Unity
        /// waits until the end of the frame and sends those messages.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                GameObject.scene.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            if (obj != null)
            {
                obj.destroyed = true;
            }
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public bool activeSelf { get; internal set; } = true;
        public Transform transform => GetComponent<Transform>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // A script added here gets Awake only at the next Frame, whereas Unity calls Awake and
            // OnEnable during AddComponent on an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Turning a woken object on or off calls OnEnable or OnDisable on its enabled scripts.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            // Activating an object whose scripts have never woken calls nothing until the next
            // Frame. Unity wakes them during SetActive.
            foreach (var s in components.OfType<MonoBehaviour>().Where(s => s.awoken && s.enabled).ToList())
            {
                s.Call(value ? "OnEnable" : "OnDisable");
            }
        }

        public static GameObject Find(string name) => FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CloneTo(GameObject copy)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = copy;
            if (c is MonoBehaviour s)
            {
                s.awoken = s.started = false;
            }
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls a message such as Update, whether the script declares it public or private.</summary>
        internal void Call(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>Degrees about x (pitch, up is negative), y (yaw) and z.</summary>
        public Vector3 eulerAngles;

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            float flat = System.MathF.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3(-System.MathF.Atan2(d.y, flat) * 180 / System.MathF.PI, System.MathF.Atan2(d.x, d.z) * 180 / System.MathF.PI, 0);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state;

        public void Play(string stateName) => state = stateName;
    }

    public class Camera : Behaviour { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// NextDouble never returns 1, so the maximum is never drawn, unlike Unity's float Range,
        /// which can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    /// <summary>Ints kept in memory for this run; Ints lets the start print them.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

        public static IReadOnlyDictionary<string, int> Ints => ints;
        public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }
}
