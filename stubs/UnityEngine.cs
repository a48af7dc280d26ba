// Stand-in for the Unity engine (UnityEngine): objects, components, physics, audio, animation,
// time, random numbers, logging and PlayerPrefs, with only the members the game's scripts call.
// Host.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        [NonSerialized] internal bool destroyed;

        // A destroyed object compares equal to null and converts to false, as in Unity.
        public static implicit operator bool(Object obj) { return (object)obj != null && !obj.destroyed; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || !a && !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return this == (other as Object); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = Host.Copy(original, null);
            copy.transform.position = position;
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent) {
            return Host.Copy(original, parent);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) {
            // Only a whole GameObject can be destroyed here, while Unity's Destroy also accepts a
            // component or an asset.
            Host.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject obj = target as GameObject ?? ((Component)target).gameObject;
            obj.kept = true;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, kept;
        internal List<Component> components = new List<Component>();

        public Transform transform { get; }

        // Naming typeof(RectTransform) gives the object a RectTransform, as for UI objects.
        public GameObject(string name, params Type[] components) {
            this.name = name;
            this.transform = (Transform)this.Add(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components) {
                if (!typeof(Transform).IsAssignableFrom(type)) this.Add(type);
            }
            Host.objects.Add(this);
        }

        public bool activeSelf { get { return this.active; } }

        public bool activeInHierarchy {
            get { return this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            this.active = value;
            Host.Wake();
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        internal Component Add(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        public Component AddComponent(Type type) {
            Component component = this.Add(type);
            Host.Wake();
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)this.AddComponent(typeof(T)); }

        public T GetComponent<T>() {
            foreach (Component component in this.components) {
                if (component is T found) return found;
            }
            return default(T);
        }

        // Calls the named method, private ones too, on each script of the object.
        public void SendMessage(string methodName, object value) {
            // Where no script has the method, nothing happens; Unity's default option reports an
            // error when no receiver is found.
            foreach (Component component in this.components.ToArray()) {
                if (component is MonoBehaviour behaviour) behaviour.Call(methodName, value);
            }
        }

        public static GameObject Find(string name) {
            // Only the whole name is matched; Unity also reads a name that contains '/' as a path
            // through the hierarchy.
            return Host.objects.Find(obj => obj.name == name && obj.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Host.objects.FindAll(obj => obj.tag == tag && obj.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object {
        [field: NonSerialized] public GameObject gameObject { get; internal set; }
        public Transform transform { get { return this.gameObject.transform; } }

        public T GetComponent<T>() { return this.gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        [NonSerialized] internal bool awoken, started;

        internal bool Runs { get { return this.enabled && !this.destroyed && this.gameObject.activeInHierarchy; } }

        internal void Call(string methodName, object value) {
            MethodInfo method = this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) {
                object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { value };
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }

        public void Invoke(string methodName, float time) {
            Host.invokes.Add((this, methodName, Host.time + time));
        }
    }

    // Positions are offsets from the parent; scale and rotation do not carry to children.
    public class Transform : Component {
        private Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 position {
            get { return this.parentTransform != null ? this.parentTransform.position + this.localPosition : this.localPosition; }
            set { this.localPosition = this.parentTransform != null ? value - this.parentTransform.position : value; }
        }

        public Transform parent {
            get { return this.parentTransform; }
            set { this.SetParent(value); }
        }

        public int childCount { get { return this.children.Count; } }

        public Transform GetChild(int index) { return this.children[index]; }

        public void SetParent(Transform parent) {
            Vector3 world = this.position;
            this.Attach(parent);
            this.position = world;
        }

        internal void Attach(Transform parent) {
            if (this.parentTransform != null) this.parentTransform.children.Remove(this);
            this.parentTransform = parent;
            if (parent != null) parent.children.Add(this);
        }

        public void Translate(Vector3 translation) { this.position += translation; }

        public void Translate(float x, float y, float z) { this.Translate(new Vector3(x, y, z)); }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    /// <summary>
    /// AddForce changes the velocity at the moment it is called, not at Unity's next physics step.
    /// For example, a force of (0, 300) on mass 1 adds 6 to velocity.y.
    /// </summary>
    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float mass = 1;

        // One physics step of 0.02 s.
        public void AddForce(Vector2 force) { this.velocity += force * (0.02f / this.mass); }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
    }

    public class PolygonCollider2D : Collider2D { }

    public static class Physics2D {
        /// <summary>
        /// Only the distance from the point to each object's position is tested, so a collider's
        /// shape and size are ignored, unlike Unity, which tests against the collider's geometry.
        /// The first match in creation order is returned.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
            foreach (GameObject obj in Host.objects) {
                Collider2D collider = obj.GetComponent<Collider2D>();
                if (collider != null && obj.activeInHierarchy && (layerMask & (1 << obj.layer)) != 0
                    && ((Vector2)obj.transform.position - point).magnitude <= radius) {
                    return collider;
                }
            }
            return null;
        }
    }

    public class Animator : Behaviour {
        [NonSerialized] private Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) { this.parameters[name] = value; }
        public bool GetBool(string name) { return this.parameters.TryGetValue(name, out object value) && (bool)value; }
        public void SetFloat(string name, float value) { this.parameters[name] = value; }
        public float GetFloat(string name) { return this.parameters.TryGetValue(name, out object value) ? (float)value : 0; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying is set only here and never turns false again, while Unity's turns false when a
        /// clip that does not loop ends or when Stop is called.
        /// </summary>
        public void Play() { this.isPlaying = this.clip != null; }
    }

    public class Camera : Behaviour { }

    public static class Time {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random {
        private static System.Random random = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max) { return random.Next(min, max); }

        // Both ends are included.
        public static float Range(float min, float max) { return min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min); }

        public static float value { get { return Range(0f, 1f); } }
    }

    public static class Mathf {
        public static float Abs(float f) { return Math.Abs(f); }
        // Halves go to the even number.
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs {
        /// <summary>
        /// The values are lost when the program exits, whereas Unity writes them to the device's
        /// storage so they last between runs.
        /// </summary>
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out object value) && value is int number ? number : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out object value) && value is string text ? text : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
    }
}
