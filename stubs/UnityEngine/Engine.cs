// Stand-in for the Unity engine's player loop, scene loading and 2D physics step, with the few
// host-side members that the example and the tests call (register a scene, load the first one,
// run frames). One fixed step of 0.02 s a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Unity's default fixed timestep is also 0.02 s, but there frame time varies and
        /// FixedUpdate can run zero or several times a frame. Here every frame is exactly one step
        /// with one FixedUpdate.
        /// </summary>
        public const float Step = 0.02f;
        const float Gravity = -9.81f, Friction = 0.2f;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static bool loading;
        internal static string pendingLevel;
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Every exception a message threw, logged as the engine's console does.
        public static List<Exception> errors = new List<Exception>();

        public static void AddScene(string name, Action build) { builders[name] = build; }

        // Host side: an object made outside the scene, to be copied by Instantiate.
        public static Transform Prefab(GameObject go)
        {
            foreach (GameObject g in go.Subtree()) scene.Remove(g);
            return go.transform;
        }

        // Host side: an empty world, then the named scene loaded at once.
        public static void Start(string level)
        {
            Unload();
            errors.Clear();
            Input.NextFrame(true);
            Input.NextFrame(false);
            ChartboostSDK.Chartboost.Reset();
            Social.boards.Clear();
            Social.localUser = new LocalUser();
            Load(level);
        }

        public static void Frame()
        {
            Input.NextFrame(true);
            StartAll();
            Broadcast("FixedUpdate");
            Physics();
            Broadcast("Update");
            foreach (Routine r in routines.ToList())
                if (r.owner.gameObject.activeInHierarchy && (r.wait -= Step) <= 0.0001f) Resume(r);
            Broadcast("LateUpdate");
            Input.NextFrame(false);
            EndFrame();
        }

        // Host side: the end of a frame, which a click handled as inside one ends with too: what
        // Destroy marked goes, then a pending LoadLevel loads and starts its scene.
        public static void EndFrame()
        {
            foreach (GameObject go in doomed.ToList()) Remove(go);
            doomed.Clear();
            if (pendingLevel != null)
            {
                Unload();
                Load(pendingLevel);
            }
        }

        static void StartAll()
        {
            for (List<MonoBehaviour> fresh; (fresh = Live().Where(b => !b.started).ToList()).Count > 0;)
                foreach (MonoBehaviour b in fresh.Where(b => b.gameObject.activeInHierarchy && !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.started && b.gameObject.activeInHierarchy) Call(b, message);
        }

        static void Load(string level)
        {
            pendingLevel = null;
            loading = true;
            builders[level]();
            loading = false;
            foreach (GameObject go in scene.ToList())
                if (go.activeInHierarchy && go.components.Any(c => !c.awake))
                    foreach (Component c in go.components.ToList()) Wake(c);
            StartAll();
        }

        static void Unload()
        {
            foreach (GameObject go in scene.ToList()) Remove(go);
            scene.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
        }

        static void Remove(GameObject go)
        {
            List<GameObject> gone = go.Subtree().ToList();
            foreach (GameObject g in gone.Where(g => g.activeInHierarchy).ToList()) Send(g, "OnDisable");
            foreach (GameObject g in gone)
            {
                g.destroyed = true;
                scene.Remove(g);
            }
            go.transform.parent = null;
        }

        internal static void Activate(GameObject root)
        {
            foreach (GameObject g in root.Subtree().Where(g => g.activeInHierarchy).ToList())
                foreach (Component c in g.components.ToList()) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (!c.awake)
            {
                c.awake = true;
                Call(c, "Awake");
            }
            Call(c, "OnEnable");
        }

        internal static void Send(GameObject go, string message, object arg = null)
        {
            foreach (Component c in go.components.ToList())
                if (c.awake) Call(c, message, arg);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        // Messages are found by name, private or public; what one throws is logged and the frame goes on.
        static void Call(Component c, string message, object arg = null)
        {
            MethodInfo m = Method(c.GetType(), message);
            if (m != null) Guard(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                errors.Add(inner);
                Console.WriteLine("Exception: " + inner);
            }
        }

        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            bool more = false;
            Guard(() => more = r.steps.MoveNext());
            if (!more) return;
            r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add(r);
        }

        static Rigidbody2D Body(Collider2D c)
        {
            return c.GetComponent<Rigidbody2D>() ?? c.transform.parent?.GetComponent<Rigidbody2D>();
        }

        /// <summary>
        /// Much simpler than Unity's 2D physics: bodies are pushed only upward onto floor
        /// colliders, which are non-trigger colliders without a body, and bodies never collide with
        /// each other.
        /// </summary>
        static void Physics()
        {
            List<Collider2D> colliders = Object.FindObjectsOfType<Collider2D>().ToList();
            List<Collider2D> ground = colliders.Where(c => !c.isTrigger && Body(c) == null).ToList();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => !b.isKinematic && !b.asleep))
            {
                body.velocity.x += body.force.x * Step;
                body.velocity.y += (body.force.y + Gravity * body.gravityScale) * Step;
                body.angularVelocity += body.torque * Step;
                body.force = new Vector2();
                body.torque = 0;
                Transform t = body.transform;
                t.position = t.position + (Vector3)body.velocity * Step;
                t.rotation = new Quaternion(t.rotation.z + body.angularVelocity * Step);
                List<Collider2D> hit = new List<Collider2D>();
                foreach (Collider2D own in colliders.Where(c => !c.isTrigger && Body(c) == body))
                    foreach (Collider2D floor in ground.Where(g => own.bounds.Overlaps(g.bounds)))
                    {
                        t.position = t.position + new Vector3(0, floor.bounds.max.y - own.bounds.min.y, 0);
                        hit.Add(floor);
                    }
                if (hit.Count > 0)
                {
                    body.velocity.y = 0;
                    body.angularVelocity = 0;
                    body.velocity.x = Math.Sign(body.velocity.x) * Math.Max(0, Math.Abs(body.velocity.x) - Friction);
                    if (!body.grounded)
                    {
                        Send(body.gameObject, "OnCollisionEnter2D", new Collision2D());
                        Send(hit[0].gameObject, "OnCollisionEnter2D", new Collision2D());
                    }
                }
                body.grounded = hit.Count > 0;
            }
            touching.RemoveWhere(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy);
            var changed = new List<(Collider2D own, Collider2D trigger, bool now)>();
            // Trigger messages are sent only between awake, non-kinematic bodies and triggers that
            // have no body. Unity also reports a trigger that has a Rigidbody2D of its own.
            foreach (Collider2D own in colliders.Where(c => Body(c) is Rigidbody2D b && !b.isKinematic && !b.asleep))
                foreach (Collider2D trigger in colliders.Where(c => c.isTrigger && c != own && Body(c) == null))
                    if (own.bounds.Overlaps(trigger.bounds) != touching.Contains((own, trigger)))
                        changed.Add((own, trigger, !touching.Contains((own, trigger))));
            // Exits first, so a body that leaves one zone as it enters the next ends up inside the next.
            foreach (var (own, trigger, now) in changed.OrderBy(c => c.now))
            {
                string message = now ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                if (now) touching.Add((own, trigger)); else touching.Remove((own, trigger));
                Send(trigger.gameObject, message, own);
                Send(own.gameObject, message, trigger);
            }
        }
    }
}
