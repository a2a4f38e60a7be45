// Stand-in for the Unity player loop (not Unity API): boot, the fixed-step frame, Unity's messages in Unity's order,
// the end-of-frame destroy queue, scenes and placeholders. The start program and the tests drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time one frame advances.</summary>
        public const float Step = 1f / 30f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, System.Action>> timers = new List<KeyValuePair<float, System.Action>>();
        static string pendingScene;
        internal static string activeScene = "";
        internal static Assembly gameAssembly;
        /// <summary>Where Resources and the layout live: src/Assets.</summary>
        public static string AssetsPath { get; private set; }

        /// <summary>Boots the player: finds src/Assets, reads the layout, calls [RuntimeInitializeOnLoadMethod] methods.</summary>
        public static void Boot(Assembly game, string assetsPath)
        {
            gameAssembly = game;
            AssetsPath = Path.GetFullPath(assetsPath);
            Layout.Load(Path.Combine(AssetsPath, "Scenes"));
            var seen = new HashSet<string>();
            var queue = new Queue<Assembly>();
            queue.Enqueue(game);
            while (queue.Count > 0)
            {
                var a = queue.Dequeue();
                if (!seen.Add(a.FullName)) continue;
                foreach (var r in a.GetReferencedAssemblies())
                    if (!r.Name.StartsWith("System") && !r.Name.StartsWith("Microsoft") && r.Name != "netstandard" && r.Name != "mscorlib")
                        try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
                foreach (var t in SafeTypes(a))
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null) m.Invoke(null, null);
            }
        }

        internal static IEnumerable<Type> SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// <summary>Finds a type by name in the game and the stand-ins (the layout names components so).</summary>
        public static Type FindType(string name)
        {
            Type t;
            if (typeCache.TryGetValue(name, out t)) return t;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                t = a.GetType(name);
                if (t == null) t = SafeTypes(a).FirstOrDefault(x => x.FullName == name || x.Name == name && !x.IsNested);
                if (t != null) break;
            }
            return typeCache[name] = t;
        }
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        // ---- frames ----
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void Seconds(float s) { Frames(Mathf.Max(1, Mathf.CeilToInt(s / Step))); }

        /// <summary>One frame: FixedUpdate and triggers, Start, Update, coroutines and Invoke, LateUpdate, end of frame.</summary>
        public static void Frame()
        {
            Time.Advance(Step);
            var live = behaviours.ToArray();
            foreach (var mb in live) if (Runs(mb)) StartIfNeeded(mb);
            foreach (var mb in live) if (Runs(mb) && mb.started) Messages.Call(mb, "FixedUpdate", null, false);
            Physics2D.Simulate();
            Resume(live, Coroutine.Wake.FixedUpdate);
            Input.BeginFrame();
            foreach (var mb in live) if (Runs(mb)) StartIfNeeded(mb);
            foreach (var mb in live) if (Runs(mb) && mb.started) Messages.Call(mb, "Update", null, false);   // one activated meanwhile starts first, next frame
            Resume(live, Coroutine.Wake.Frame);
            RunInvokes(live);
            RunTimers();
            Animator.TickAll();
            foreach (var mb in live) if (Runs(mb) && mb.started) Messages.Call(mb, "LateUpdate", null, false);
            Resume(live, Coroutine.Wake.EndOfFrame);
            FlushDestroyed();
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; DoLoadScene(s); }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }
        static void StartIfNeeded(MonoBehaviour mb)
        {
            if (mb.started) return;
            mb.started = true;
            Messages.Call(mb, "Start", null, false);
        }

        static void Resume(MonoBehaviour[] live, Coroutine.Wake phase)
        {
            foreach (var mb in live)
            {
                if (mb.destroyed || mb.coroutines.Count == 0) continue;
                if (!mb.gameObject.activeInHierarchy) continue;
                foreach (var co in mb.coroutines.ToArray()) co.Tick(phase);
            }
        }

        internal struct Invocation
        {
            public string method; public float time; public float repeat;
            public Invocation(string m, float t, float r) { method = m; time = t; repeat = r; }
        }

        static void RunInvokes(MonoBehaviour[] live)
        {
            foreach (var mb in live)
            {
                if (mb.destroyed || mb.invokes.Count == 0) continue;
                for (int i = 0; i < mb.invokes.Count; i++)
                {
                    var inv = mb.invokes[i];
                    if (inv.time > Time.time + 1e-5f) continue;
                    if (inv.repeat > 0f) { inv.time += inv.repeat; mb.invokes[i] = inv; }
                    else { mb.invokes.RemoveAt(i); i--; }
                    if (!Messages.Call(mb, inv.method, null, false))
                        Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
                    if (mb.destroyed) break;
                }
            }
        }

        /// <summary>Runs an action after some seconds of game time (Destroy with a delay).</summary>
        internal static void After(float seconds, System.Action a) { timers.Add(new KeyValuePair<float, System.Action>(Time.time + seconds, a)); }
        static void RunTimers()
        {
            var due = timers.Where(t => t.Key <= Time.time + 1e-5f).ToList();
            foreach (var t in due) { timers.Remove(t); t.Value(); }
        }

        // ---- objects and their messages ----
        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToArray(); }
        internal static IEnumerable<GameObject> SceneRoots() { return objects.Where(g => !g.destroyed && !g.isAsset && g.transform.parent == null).ToArray(); }
        /// <summary>The root objects of the loaded scenes, for the console.</summary>
        public static GameObject[] Roots() { return SceneRoots().ToArray(); }

        internal static void ComponentAdded(Component c, bool fill = true, Action<Component> serialized = null)
        {
            var go = c.gameObject;
            if (fill) Cloner.SerializedDefaults(c);
            if (fill && go.placeholder) { if (Layout.building) Layout.pending.Add(c); else Layout.Fill(c, serialized); }
            else if (serialized != null) serialized(c);
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (go.activeInHierarchy && !loading) Awaken(mb);
        }

        static bool loading;
        /// <summary>Builds objects with messages held back, then wakes the whole hierarchy (Instantiate, scene load).</summary>
        internal static T Building<T>(Func<T> build, Func<T, GameObject> rootOf)
        {
            bool was = loading;
            loading = true;
            T result;
            try { result = build(); } finally { loading = was; }
            if (!was)
            {
                var root = rootOf(result);
                if (root != null && root.activeInHierarchy) HierarchyActivation(root, true);
            }
            return result;
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake", null, false);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Messages.Call(mb, "OnEnable", null, false);
            }
        }

        internal static void HierarchyActivation(GameObject go, bool active)
        {
            if (loading || go.isAsset) return;
            var all = GameObject.Descendants(go, true).Where(g => g == go || g.activeSelfFlag && (active ? g.activeInHierarchy : true)).ToList();
            if (active)
            {
                var mbs = all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (var mb in mbs) if (!mb.destroyed && !mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake", null, false); }
                foreach (var mb in mbs)
                    if (!mb.destroyed && mb.enabled && !mb.enableCalled && mb.gameObject.activeInHierarchy) { mb.enableCalled = true; Messages.Call(mb, "OnEnable", null, false); }
            }
            else
            {
                foreach (var g in all)
                    foreach (var mb in g.components.OfType<MonoBehaviour>())
                    {
                        foreach (var co in mb.coroutines.ToArray()) co.Stop();
                        if (mb.enableCalled) { mb.enableCalled = false; Messages.Call(mb, "OnDisable", null, false); }
                    }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || mb.destroyed || loading || !mb.gameObject.activeInHierarchy) return;
            if (enabled) Awaken(mb);
            else if (mb.enableCalled) { mb.enableCalled = false; Messages.Call(mb, "OnDisable", null, false); }
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }
        static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var go = o as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            var comp = o as Component;
            if (comp is Transform) { DestroyNow(comp.gameObject); return; }
            if (comp != null) { DestroyComponent(comp); comp.gameObject.components.Remove(comp); return; }
            o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                foreach (var co in mb.coroutines.ToArray()) co.Stop();
                mb.invokes.Clear();
                if (mb.enableCalled) { mb.enableCalled = false; Messages.Call(mb, "OnDisable", null, false); }
                if (mb.awoken) Messages.Call(mb, "OnDestroy", null, false);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- scenes ----
        internal static void LoadScene(string name) { if (Time.frameCount == 0 && activeScene == "") DoLoadScene(name); else pendingScene = name; }
        static void DoLoadScene(string name)
        {
            foreach (var root in SceneRoots()) if (!root.dontDestroy) DestroyNow(root);
            activeScene = name;
            Layout.BuildScene(name);
        }

        /// <summary>The app is paused or resumed, or quits: OnApplicationPause/OnApplicationQuit to every live behaviour (not assets).</summary>
        public static void ApplicationPause(bool paused) { foreach (var mb in behaviours.ToArray()) if (!mb.destroyed && mb.awoken) Messages.Call(mb, "OnApplicationPause", paused, true); }
        public static void ApplicationQuit() { foreach (var mb in behaviours.ToArray()) if (!mb.destroyed && mb.awoken) Messages.Call(mb, "OnApplicationQuit", null, false); }

        // ---- placeholders ----
        /// <summary>Adds a component as the missing prefab would have held it: its fields set before Awake (the console's click).</summary>
        public static T AddPrefabComponent<T>(GameObject go, Action<T> serialized) where T : Component
        {
            return (T)go.AddComponent(typeof(T), c => serialized((T)c));
        }

        /// <summary>Whether the object stands for missing scene or prefab content (the console's click needs it).</summary>
        public static bool IsPlaceholder(GameObject go) { return go.placeholder; }

        internal static Transform MakePlaceholder(string name, Transform parent)
        {
            var go = new GameObject(name, true) { placeholder = true };
            if (parent != null)
            {
                go.isAsset = parent.gameObject.isAsset;
                go.transform.mParent = parent;
                parent.children.Add(go.transform);
            }
            return go.transform;
        }
    }
}
