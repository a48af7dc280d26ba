// The stand-in's host: plays the Unity engine's part. It steps frames, loads the scenes that the
// caller registered by name, and resets the world between tests. Unity itself has no such class.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public static class Host {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyQueue = new List<GameObject>();
        internal static List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static string pendingScene, activeScene = "";
        internal static float time;
        private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        // Outside a frame the caller is building a scene, so its objects wake at the next frame.
        private static bool inFrame;

        // What the ad and sign-in stand-ins did (shown, unlocked, posted), in order.
        public static readonly List<string> Records = new List<string>();

        // The build runs when SceneManager.LoadScene loads that scene.
        public static void Register(string scene, Action build) {
            scenes[scene] = build;
        }

        public static void Frame(float seconds) {
            inFrame = true;
            Wake();
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (!behaviour.started && behaviour.Runs) {
                    behaviour.started = true;
                    behaviour.Call("Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (behaviour.started && behaviour.Runs) behaviour.Call("Update", null);
            }
            // Bodies move only by their velocity; no gravity, drag or collision is applied,
            // whereas Unity's 2D physics pulls bodies down by gravity and stops them at colliders.
            foreach (GameObject obj in objects.ToArray()) {
                Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
                if (body != null && obj.activeInHierarchy) obj.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            foreach (var call in invokes.ToArray()) {
                if (call.due > time) continue;
                invokes.Remove(call);
                if (call.behaviour) call.behaviour.Call(call.method, null);
            }
            foreach (GameObject obj in destroyQueue.ToArray()) Kill(obj);
            destroyQueue.Clear();
            inFrame = false;
            if (pendingScene != null) {
                string scene = pendingScene;
                pendingScene = null;
                foreach (GameObject obj in objects.ToArray()) {
                    if (!Root(obj).kept) Kill(obj);
                }
                activeScene = scene;
                // A name with no builder still becomes the active scene once the objects that are
                // not kept are gone; Unity instead refuses to load a scene it does not know and
                // logs an error.
                if (scenes.TryGetValue(scene, out Action build)) build();
            }
        }

        public static void Reset() {
            foreach (GameObject obj in objects.ToArray()) Kill(obj);
            destroyQueue.Clear();
            invokes.Clear();
            scenes.Clear();
            Records.Clear();
            PlayerPrefs.values.Clear();
            Social.localUser.authenticated = false;
            pendingScene = null;
            activeScene = "";
            time = 0;
            Time.timeScale = 1;
        }

        internal static void Record(string what) {
            Debug.Log(what);
            Records.Add(what);
        }

        // Awake runs once for each script whose object is active in the hierarchy.
        internal static void Wake() {
            if (!inFrame) return;
            foreach (MonoBehaviour behaviour in Behaviours()) {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy) {
                    behaviour.awoken = true;
                    behaviour.Call("Awake", null);
                }
            }
        }

        // Copies the hierarchy; fields that point inside it point to the same place in the copy.
        internal static GameObject Copy(GameObject original, Transform parent) {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyObject(original, parent, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies) {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, copies);
            }
            Wake();
            return copy;
        }

        private static GameObject CopyObject(GameObject original, Transform parent, Dictionary<Object, Object> copies) {
            GameObject copy = new GameObject(original.name, original.transform.GetType());
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.active = original.active;
            copy.transform.Attach(parent);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components) {
                if (component != original.transform) copies[component] = copy.Add(component.GetType());
            }
            foreach (Transform child in original.transform.children) CopyObject(child.gameObject, copy.transform, copies);
            return copy;
        }

        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> copies) {
            for (Type type = source.GetType(); type != typeof(Object); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (field.IsDefined(typeof(NonSerializedAttribute))) continue;
                    object value = field.GetValue(source);
                    // An array or list field is shared as it is, and its elements are not
                    // redirected to the copies, whereas Unity's Instantiate gives the clone its
                    // own array with the references inside the hierarchy remapped.
                    field.SetValue(target, value is Object obj && copies.TryGetValue(obj, out Object copy) ? copy : value);
                }
            }
        }

        private static List<MonoBehaviour> Behaviours() {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject obj in objects.ToArray()) {
                foreach (Component component in obj.components) {
                    if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
                }
            }
            return behaviours;
        }

        private static GameObject Root(GameObject obj) {
            return obj.transform.parent != null ? Root(obj.transform.parent.gameObject) : obj;
        }

        private static void Kill(GameObject obj) {
            if (obj.destroyed) return;
            foreach (Transform child in obj.transform.children.ToArray()) Kill(child.gameObject);
            obj.destroyed = true;
            foreach (Component component in obj.components) component.destroyed = true;
            obj.transform.Attach(null);
            objects.Remove(obj);
        }
    }
}
