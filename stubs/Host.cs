/*
 * A plain stand-in for Unity's player loop, written from the scripts' calls: the host's part. The
 * host registers its scenes in build order, loads one, and runs frames one by one or paced to real
 * time. A frame: time moves on; pending Starts; FixedUpdate; agents move; triggers; Update;
 * coroutines resume; one-frame input is cleared; destroyed things go; a requested scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Action> scenes = new List<Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> sceneAwakes;
        static int requested = -1;

        public static int ActiveScene { get; private set; } = -1;

        /// <summary>Called with the build index each time a scene has loaded.</summary>
        public static event Action<int> SceneLoaded;

        public static void AddScene(Action build) => scenes.Add(build);

        /// <summary>Empties the world and forgets the scenes, time and input (tests).</summary>
        public static void Reset()
        {
            Clear();
            scenes.Clear();
            SceneLoaded = null;
            ActiveScene = requested = -1;
            Time.now = 0;
            Input.Reset();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.absoluteURL = "";
        }

        /// <summary>Loads scene i now: the loaded scene's objects go, then scene i is built and woken.</summary>
        public static void Load(int index)
        {
            Clear();
            ActiveScene = index;
            sceneAwakes = new List<MonoBehaviour>();
            try { scenes[index](); }
            finally
            {
                var wake = sceneAwakes;
                sceneAwakes = null;
                foreach (var b in wake) Awake(b);
            }
            SceneLoaded?.Invoke(index);
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
                Debug.LogError("Cannot load scene: Invalid scene name (empty string) and invalid build index " + index);
            else
                requested = index;
        }

        public static void Run(float seconds, bool paced = false)
        {
            var clock = Stopwatch.StartNew();
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 1; i <= frames; i++)
            {
                Frame();
                if (paced)
                {
                    int ahead = (int)(i * Time.deltaTime * 1000 - clock.ElapsedMilliseconds);
                    if (ahead > 0) Thread.Sleep(ahead);
                }
            }
        }

        public static void Frame()
        {
            Time.now += Time.deltaTime;
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => b.awoken && !b.started).ToList()).Count > 0)
                foreach (var b in pending)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // FixedUpdate runs exactly once per frame here, while Unity calls it at its own fixed
            // time step, which can mean zero or several calls in one frame.
            foreach (var b in Behaviours().Where(b => b.started)) Send(b, "FixedUpdate");
            foreach (var agent in Live().SelectMany(g => g.components).OfType<NavMeshAgent>().ToList())
                if (!agent.destroyed && agent.enabled) agent.Step(Time.deltaTime);
            Triggers();
            foreach (var b in Behaviours().Where(b => b.started)) Send(b, "Update");
            foreach (var c in coroutines.ToList())
                if (coroutines.Contains(c) && Time.now >= c.resumeAt - 1e-6) Step(c);
            Input.EndFrame();
            Sweep();
            if (requested >= 0)
            {
                int next = requested;
                requested = -1;
                Load(next);
            }
        }

        /// <summary>The scene's active objects that are not destroyed, in creation order.</summary>
        public static List<GameObject> Live() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => !b.destroyed && b.enabled).ToList();

        internal static List<Collider> Colliders() =>
            Live().SelectMany(g => g.components).OfType<Collider>().Where(c => !c.destroyed && c.enabled).ToList();

        internal static void Register(GameObject g) => objects.Add(g);

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b && c.gameObject.activeInHierarchy) Awake(b);
        }

        internal static void Wake(GameObject g)
        {
            if (g.activeInHierarchy)
                foreach (var b in g.GetComponentsInChildren<MonoBehaviour>()) Awake(b);
        }

        /// <summary>While a scene is being built, its Awakes wait until the whole scene exists.</summary>
        static void Awake(MonoBehaviour b)
        {
            if (sceneAwakes != null)
            {
                sceneAwakes.Add(b);
                return;
            }
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        /// <summary>Calls a message found by name on the script's class, whatever its access.</summary>
        static void Send(MonoBehaviour b, string message, Collider other = null)
        {
            var type = b.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (other == null ? 0 : 1));
                messages[(type, message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(b, other == null ? null : new object[] { other }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        /// <summary>Writes an exception as Unity's console shows it; the frame goes on.</summary>
        static void Report(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);

        static void Triggers()
        {
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Trigger messages are sent here when neither collider has a Rigidbody, and
                    // contact is judged by axis-aligned bounds. Unity sends trigger messages only
                    // when one of the two has a Rigidbody, and it tests the colliders' real
                    // shapes.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Tell(a, "OnTriggerEnter", b);
                        Tell(b, "OnTriggerEnter", a);
                    }
                    Tell(a, "OnTriggerStay", b);
                    Tell(b, "OnTriggerStay", a);
                }
            // Pairs that no longer touch are simply dropped here with no OnTriggerExit, which
            // Unity sends when a trigger contact ends.
            touching = now;
        }

        static void Tell(Collider to, string message, Collider other)
        {
            foreach (var b in to.gameObject.GetComponents<MonoBehaviour>())
                if (b.started && b.enabled) Send(b, message, other);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which) => coroutines.RemoveAll(which);

        static void Step(Coroutine c)
        {
            try
            {
                if (c.owner.destroyed || !c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                    return;
                }
            }
            catch (Exception e)
            {
                coroutines.Remove(c);
                Report(e);
                return;
            }
            c.resumeAt = Time.now + (c.routine.Current is YieldInstruction wait ? wait.seconds : 0);
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null) doomed.Add(obj);
        }

        static void Sweep()
        {
            foreach (var obj in doomed.ToList())
            {
                if (obj is GameObject g) Kill(g);
                else if (obj is Component c)
                {
                    c.destroyed = true;
                    c.gameObject?.components.Remove(c);
                }
            }
            doomed.Clear();
            coroutines.RemoveAll(c => c.owner.destroyed);
        }

        static void Kill(GameObject g)
        {
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
            g.destroyed = true;
            // Destroyed scripts get no OnDestroy here, unlike Unity, which calls OnDestroy on
            // destroyed scripts whose object has been active.
            foreach (var c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        static void Clear()
        {
            foreach (var g in objects.ToList()) Kill(g);
            coroutines.Clear();
            doomed.Clear();
            touching.Clear();
        }

        /// <summary>Copies a prefab with its children and components, fields as they are, and wakes the copy.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Transform parent)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = Copy(original, parent, copies);
            copy.name = original.name + "(Clone)";
            foreach (var component in copies.Values.OfType<Component>())
                for (var t = component.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var mapped))
                            field.SetValue(component, mapped);
            copy.transform.position = position;
            // The copy is always made active here, even when the original is inactive, while
            // Unity's Instantiate gives the clone the original's active state.
            copy.SetActive(true);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            if (!original.activeSelf) copy.SetActive(false);
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.Clone();
                clone.owner = copy;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in original.transform.children.ToList()) Copy(child.gameObject, copy.transform, copies);
            return copy;
        }
    }
}
