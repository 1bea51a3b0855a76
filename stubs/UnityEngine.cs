// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members that src/, example/ and tests/ call.
// It keeps the engine's object lifecycle; Host, at the bottom, is the host's part and not in the engine's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static void Destroy(Object obj) {
            // Only a GameObject is destroyed, and at once; Unity also destroys a component passed
            // to it and defers the removal to the end of the frame.
            if (obj is GameObject go && !go.destroyed) {
                bool live = go.activeInHierarchy;
                go.destroyed = true;
                if (live) go.Propagate(false);
                go.transform.parent = null;
                go.Release();
            }
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = source.Clone(null);
            clone.transform.position = position;
            clone.transform.eulerAngles = rotation.eulerAngles;
            // The clone is always activated, even from an inactive original; Unity keeps the
            // original's active state.
            clone.SetActive(true);
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        internal List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            Attach(transform = new Transform());
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Adding a RectTransform replaces the Transform, as on a UI object.
        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            if (component is Transform t) {
                components.Remove(transform);
                transform = t;
            }
            Attach(component);
            return component;
        }

        void Attach(Component component) {
            component.gameObject = this;
            components.Insert(component is Transform ? 0 : components.Count, component);
            if (component is MonoBehaviour b && activeInHierarchy) {
                b.awoken = true;
                b.Call("Awake");
                b.Call("OnEnable");
            }
        }

        public void SetActive(bool value) {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (activeInHierarchy != was) Propagate(value);
        }

        internal void Propagate(bool live) {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
                if (activeInHierarchy != live) return;
                if (!live) {
                    b.Call("OnDisable");
                    continue;
                }
                if (!b.awoken) {
                    b.awoken = true;
                    b.Call("Awake");
                }
                if (activeInHierarchy) b.Call("OnEnable");
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Propagate(live);
        }

        internal void Release() {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Release();
            foreach (Component c in components) {
                if (c is MonoBehaviour b && b.awoken) b.Call("OnDestroy");
                c.destroyed = true;
            }
            destroyed = true;
            Host.objects.Remove(this);
        }

        internal GameObject Clone(Transform parent) {
            GameObject clone = new GameObject(name) { tag = tag, activeSelf = false };
            clone.components.Clear();
            foreach (Component c in components) clone.Attach(c.Copy());
            clone.transform = (Transform)clone.components[0];
            clone.transform.parent = parent;
            foreach (Transform child in transform.children) child.gameObject.Clone(clone.transform);
            clone.activeSelf = parent != null && activeSelf;
            return clone;
        }

        /// <summary>
        /// A message with no receiver is silently dropped, where Unity logs an error by default.
        /// </summary>
        public void SendMessage(string methodName, object value) {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                if (b.gameObject.activeInHierarchy) b.Call(methodName, value);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine) {
            // Yielded values are ignored: each yield resumes on the next Step, and no Coroutine is
            // returned, unlike Unity.
            if (routine.MoveNext()) Host.coroutines.Add((this, routine));
        }

        // Engine messages are found by name, private or public. An exception goes through to the host, so that a
        // test sees it.
        internal void Call(string message, params object[] args) {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Vector3 angles;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        public void LookAt(Transform target) {
            Vector3 d = target.position - position;
            float ground = MathF.Sqrt(d.x * d.x + d.z * d.z);
            eulerAngles = new Vector3(-MathF.Atan2(d.y, ground), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
        }

        public void Rotate(Vector3 eulers, Space relativeTo) {
            // relativeTo is ignored and the angles simply add, unlike Unity's rotation.
            eulerAngles = angles + eulers;
        }

        internal override Component Copy() {
            Transform copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    public class RectTransform : Transform { }

    /// <summary>
    /// Nothing integrates velocity here, so the transform does not move; Unity's physics would move
    /// the body.
    /// </summary>
    public class Rigidbody : Component {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class Collision {
        public GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }

    public class AudioSource : Component {
        /// <summary>
        /// Plays no sound, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // Holds the angles only.
    public struct Quaternion {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public enum Space { World, Self }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Mathf {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Random {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    // Device state, set by the host or a test.
    public static class Input {
        public static Vector3 acceleration;
    }

    public static class Application {
        /// <summary>
        /// This is settable here; it is read-only in Unity.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DrivingGame");
        /// <summary>
        /// The path is settable and created on read here; Unity's is read-only and fixed per
        /// company and product.
        /// </summary>
        public static string persistentDataPath {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForEndOfFrame { }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }

    public class CreateAssetMenuAttribute : Attribute {
        public string fileName, menuName;
    }

    // The host's part: steps frames and loads a new scene.
    public static class Host {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour, IEnumerator)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        public static void Step(float deltaTime = 1f / 64) {
            Time.deltaTime = deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            foreach (MonoBehaviour b in Live())
                if (!b.started && b.gameObject.activeInHierarchy) {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (string message in new[] { "Update", "LateUpdate" })
                foreach (MonoBehaviour b in Live())
                    if (b.started && b.gameObject.activeInHierarchy) b.Call(message);
            var waiting = coroutines.ToArray();
            coroutines.Clear();
            foreach (var (owner, routine) in waiting)
                if (owner.gameObject.activeInHierarchy && routine.MoveNext()) coroutines.Add((owner, routine));
        }

        public static void LoadScene() {
            foreach (GameObject o in objects.ToArray())
                if (o.transform.parent == null) Object.Destroy(o);
            coroutines.Clear();
            Time.timeSinceLevelLoad = 0;
        }

        static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }

    public class Image : Component {
        public Sprite sprite;
    }
}
