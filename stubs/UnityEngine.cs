// Stand-in for the Unity engine's core (UnityEngine): objects, components, the loaded scene's
// objects and the player loop, which the host runs one frame at a time. Not the engine itself: a
// plain replacement that runs the game's scripts as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.Alive;
        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0) => PlayerLoop.destroys.Add((obj, Time.time + t));

        // A deep copy of the object and its children; fields that point into the original's
        // hierarchy point at the copy's own parts.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = PlayerLoop.Copy((original as GameObject).transform, null, copies).gameObject;
            foreach (var pair in copies)
                if (pair.Key is Component from && from is not Transform)
                {
                    foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                        f.SetValue(pair.Value, PlayerLoop.Remap(f.GetValue(from), copies));
                    if (from is Behaviour b) ((Behaviour)pair.Value).on = b.on;
                }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return copy as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool active = true;
        public string tag = "Untagged";

        // Joins the loaded scene.
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            PlayerLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && !PlayerLoop.loading) PlayerLoop.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = Attach(new T());
            if (c is MonoBehaviour m && !PlayerLoop.loading) PlayerLoop.Wake(m);
            return c;
        }

        // Public array and List fields are never null, as the engine's serialiser leaves them.
        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        // Calls the method of that name on each script of the object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!PlayerLoop.Tell(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Alive => !destroyed && gameObject.Alive;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                bool wake = value && !on;
                on = value;
                if (wake && this is MonoBehaviour m && m.awoken && !PlayerLoop.loading) PlayerLoop.Wake(m);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal bool Runs => Alive && on && gameObject.activeInHierarchy;

        // Runs the routine up to its first yield now, then one step a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (PlayerLoop.Step(routine)) PlayerLoop.coroutines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        Transform up;
        internal readonly List<Transform> children = new();
        Vector3 localEuler;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform root => up is null ? this : up.root;

        // Keeps the world position and rotation.
        public Transform parent
        {
            get => up;
            set
            {
                Vector3 p = position, e = eulerAngles;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = p;
                eulerAngles = e;
            }
        }

        public Vector3 position
        {
            get => up is null ? localPosition : up.position + up.TransformDirection(localPosition);
            set => localPosition = up is null ? value : Turn(value - up.position, up.eulerAngles, true);
        }

        public Vector3 eulerAngles
        {
            get => Wrap(up is null ? localEuler : up.eulerAngles + localEuler);
            set => localEuler = up is null ? value : value - up.eulerAngles;
        }

        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
        public Quaternion localRotation { get => Quaternion.Euler(localEuler); set => localEuler = value.eulerAngles; }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localEuler += new Vector3(xAngle, yAngle, zAngle);
        public void Translate(float x, float y, float z) => position += TransformDirection(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 direction) => Turn(direction, eulerAngles, false);

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            eulerAngles = new Vector3(-Degrees(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Degrees(Math.Atan2(d.x, d.z)), 0);
        }

        static float Degrees(double radians) => (float)(radians * 180 / Math.PI);
        static float Wrap(float a) => (a % 360 + 360) % 360;
        static Vector3 Wrap(Vector3 e) => new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));

        // Euler angles turn z first, then x, then y, as the engine's do; back undoes them.
        static Vector3 Turn(Vector3 v, Vector3 e, bool back)
        {
            if (back) return Spin(Spin(Spin(v, 1, -e.y), 0, -e.x), 2, -e.z);
            return Spin(Spin(Spin(v, 2, e.z), 0, e.x), 1, e.y);
        }

        static Vector3 Spin(Vector3 v, int axis, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
            if (axis == 1) return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    // The host's side of the engine: the loaded scene's objects and one frame of the player loop.
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(MonoBehaviour, IEnumerator)> coroutines = new();
        internal static readonly List<(Object, float)> destroys = new();
        internal static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        public static IReadOnlyList<GameObject> Objects => objects;

        // One frame of fixedDeltaTime x timeScale of game time.
        public static void Frame()
        {
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Components<MonoBehaviour>())
                if (!m.started && m.Runs)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            if (Time.timeScale > 0) Run("FixedUpdate");
            Physics.Step();
            Run("Update");
            foreach (Animator a in Components<Animator>()) a.Tick();
            foreach (var c in coroutines.ToArray())
                if (!c.Item1 || !c.Item1.gameObject.activeInHierarchy || !Step(c.Item2)) coroutines.Remove(c);
            foreach (var d in destroys.Where(d => d.Item2 <= Time.time).ToArray())
            {
                destroys.Remove(d);
                if (d.Item1 is not GameObject g) continue;
                g.transform.parent?.children.Remove(g.transform);
                Bury(g);
            }
            Input.heldKeys.Clear();
            Input.axes.Clear();
        }

        // A fresh start of the engine: no scene, no saves, no time.
        public static void Reset()
        {
            Unload();
            PlayerPrefs.DeleteAll();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Debug.isDebugBuild = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            SceneManagement.SceneManager.active = default;
        }

        internal static void Unload()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
        }

        internal static List<T> Components<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

        static void Run(string message)
        {
            foreach (MonoBehaviour m in Components<MonoBehaviour>())
                if (m.started && m.Runs) Send(m, message);
        }

        static void Bury(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Transform t in g.transform.children) Bury(t.gameObject);
        }

        internal static void WakeScene()
        {
            foreach (GameObject g in objects.ToArray())
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
                    if (!m.awoken) Wake(m);
        }

        internal static void Wake(GameObject g)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) Wake(m);
            foreach (Transform t in g.transform.children.ToArray()) Wake(t.gameObject);
        }

        // Awake once, when first active; OnEnable each time it becomes active and enabled.
        internal static void Wake(MonoBehaviour m)
        {
            if (!m.Alive || !m.gameObject.activeInHierarchy) return;
            if (!m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            if (m.on) Send(m, "OnEnable");
        }

        internal static bool Step(IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); return false; }
        }

        internal static bool Tell(GameObject g, string message, object value)
        {
            bool heard = false;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
                if (m.Alive) heard |= Send(m, message, value);
            return heard;
        }

        // Calls a script's method by name, public or not; what it throws is logged and the loop goes on.
        internal static bool Send(MonoBehaviour m, string message, object value = null)
        {
            if (!methods.TryGetValue((m.GetType(), message), out MethodInfo method))
                methods[(m.GetType(), message)] = method = m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
            if (method == null) return false;
            try { method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (Exception e) { Debug.LogError(e is TargetInvocationException ? e.InnerException : e); }
            return true;
        }

        internal static Transform Copy(Transform from, Transform parent, Dictionary<Object, Object> copies)
        {
            var g = new GameObject(from.gameObject.name) { tag = from.gameObject.tag, active = parent is not null && from.gameObject.active };
            copies[from.gameObject] = g;
            copies[from] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = from.localPosition;
            g.transform.localRotation = from.localRotation;
            g.transform.localScale = from.localScale;
            foreach (Component c in from.gameObject.components.Skip(1))
                copies[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in from.children) Copy(child, g.transform, copies);
            return g.transform;
        }

        internal static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o) return copies.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), copies), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, copies));
                return copy;
            }
            return value;
        }
    }
}
