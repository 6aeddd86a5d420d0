// Stand-in for the Unity engine's built-in components (UnityEngine): boxes, rays and triggers, rigid
// bodies, the animator and its clips' events, sound, particles and renderers. Plain replacements:
// nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    // A box along the world axes.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 Min => transform.position + center - size / 2;
        internal Vector3 Max => transform.position + center + size / 2;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        // The nearest box that the ray enters; a ray that starts inside a box does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Boxes())
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0)
                    {
                        if (origin[i] < box.Min[i] || origin[i] > box.Max[i]) far = -1;
                        continue;
                    }
                    float a = (box.Min[i] - origin[i]) / d[i], b = (box.Max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near >= 0 && near <= far && near <= maxDistance && (hitInfo.collider is null || near < hitInfo.distance))
                    hitInfo = new RaycastHit { distance = near, collider = box };
            }
            return hitInfo.collider is not null;
        }

        // Moves the bodies, then tells the scripts of both sides when a trigger starts or stops overlapping.
        internal static void Step()
        {
            foreach (Rigidbody body in PlayerLoop.Components<Rigidbody>().Where(b => !b.isKinematic))
            {
                if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            List<BoxCollider> boxes = Boxes();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && Overlap(boxes[i], boxes[j])) now.Add((boxes[i], boxes[j]));
            foreach (var pair in now.Except(touching)) Contact("OnTriggerEnter", pair);
            foreach (var pair in touching.Except(now)) Contact("OnTriggerExit", pair);
            touching = now;
        }

        static List<BoxCollider> Boxes() => PlayerLoop.Components<BoxCollider>().Where(b => b.enabled).ToList();

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            for (int i = 0; i < 3; i++)
                if (a.Min[i] >= b.Max[i] || b.Min[i] >= a.Max[i]) return false;
            return true;
        }

        static void Contact(string message, (BoxCollider a, BoxCollider b) pair)
        {
            PlayerLoop.Tell(pair.a.gameObject, message, pair.b);
            PlayerLoop.Tell(pair.b.gameObject, message, pair.a);
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1;
        internal Vector3 velocity;

        // A force along the body's own axes for one physics step.
        public void AddRelativeForce(float x, float y, float z) => velocity += transform.TransformDirection(new Vector3(x, y, z)) * (Time.fixedDeltaTime / mass);
    }

    // A clip of the animator and its event: while the parameter holds the value the clip plays, and
    // at time seconds it calls functionName on the object's scripts; a looping clip calls it each time.
    public class AnimationEvent
    {
        public string parameter;
        public int value;
        public float time;
        public string functionName;
        public int intParameter;
        public bool loop;
    }

    public class Animator : Behaviour
    {
        public AnimationEvent[] events;
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        readonly Dictionary<AnimationEvent, float> played = new Dictionary<AnimationEvent, float>();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.GetValueOrDefault(name);

        // The clip that plays is the first whose parameter holds its value.
        internal void Tick()
        {
            AnimationEvent e = events.FirstOrDefault(clip => GetInteger(clip.parameter) == clip.value);
            if (!enabled || e == null || played.GetValueOrDefault(e) < 0) return;
            float t = played[e] = played.GetValueOrDefault(e) + Time.deltaTime;
            if (t < e.time) return;
            played[e] = e.loop ? t - e.time : -1;
            gameObject.SendMessage(e.functionName, e.intParameter);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play() { }
    }

    // Plays for duration seconds.
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float end;

        public bool isStopped => Time.time >= end;
        public void Play() => end = Time.time + duration;
        public void Stop() => end = Time.time;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    // Dragging it calls onValueChanged, as the scene wires it.
    public class Slider : Behaviour
    {
        float current;
        public Action<float> onValueChanged;

        public float value
        {
            get => current;
            set
            {
                current = value;
                onValueChanged?.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int handle { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static Scene active;
        static int loads;

        // The host registers each scene with the code that builds it, as its scene file would.
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static Scene GetActiveScene() => active;

        // The new scene's objects are woken once the builder has set their fields.
        public static void LoadScene(string sceneName)
        {
            if (!builders.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            PlayerLoop.Unload();
            active = new Scene { name = sceneName, handle = ++loads };
            PlayerLoop.loading = true;
            try { build(); }
            finally { PlayerLoop.loading = false; }
            PlayerLoop.WakeScene();
        }
    }
}
