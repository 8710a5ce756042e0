// Stand-in for the Unity engine: Host, the part of the engine that owns the scene and runs frames (stand-in only API).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The calls an engine host makes: register scenes and assets, play, run frames, reset.
    /// Edit mode until Play(): objects get no messages. One frame is 0.02 s of game time.
    /// </summary>
    public static class Host
    {
        /// <summary>Scene objects without a parent, in hierarchy order (assets are not here).</summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<KeyValuePair<string, Object>> _assets = new List<KeyValuePair<string, Object>>();
        static readonly List<Action> _scenes = new List<Action>();
        static readonly List<Object> _toDestroy = new List<Object>();
        static int _pendingLoad = -1;
        internal static bool playing;
        /// <summary>While a scene builder runs, nothing wakes (as in edit mode).</summary>
        static bool _building;

        /// <summary>Registers the next scene (index 0, 1, ...); build makes its objects.</summary>
        public static void AddScene(Action build) => _scenes.Add(build);

        /// <summary>Destroys the scene objects, builds scene index and, when playing, wakes it as Play() does.</summary>
        public static void LoadScene(int index)
        {
            foreach (var go in roots.ToArray()) destroyNow(go);
            Time.levelLoaded();
            _building = true;
            try { _scenes[index](); }
            finally { _building = false; }
            if (playing) wakeScene();
        }

        /// <summary>An asset (a prefab GameObject, a Sprite...): out of the scene, never messaged, found by Resources at path.</summary>
        public static void AddAsset(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                go.asset = true;
                roots.Remove(go);
            }
            _assets.RemoveAll(a => a.Key == path);
            _assets.Add(new KeyValuePair<string, Object>(path, asset));
        }

        /// <summary>Play mode: every active scene object gets Awake and OnEnable, in hierarchy order; Start comes in the first frame.</summary>
        public static void Play()
        {
            if (playing) return;
            playing = true;
            wakeScene();
        }

        /// <summary>
        /// One frame: pending Starts, FixedUpdate and the physics step, Update, due coroutines and
        /// Invokes, end-of-frame coroutines, pending Destroys, a pending scene load, input cleared.
        /// </summary>
        public static void Frame()
        {
            Time.beginFrame();
            runStarts();
            while (Time.nextFixedStep())
            {
                Time.inFixedStep = true;
                foreach (var c in running()) if (isRunning(c)) Messages.send(c, "FixedUpdate");
                Physics2D.step(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            foreach (var c in running()) if (isRunning(c)) Messages.send(c, "Update");
            Coroutines.runDue();
            Coroutines.runEndOfFrame();
            var doomed = _toDestroy.ToArray();
            _toDestroy.Clear();
            foreach (var o in doomed) destroyNow(o);
            if (_pendingLoad >= 0)
            {
                int index = _pendingLoad;
                _pendingLoad = -1;
                LoadScene(index);
            }
            Input.endFrame();
        }

        /// <summary>Frames until that much game time (0.02 s a frame) has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / 0.02 - 1e-6);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>As a new process: no objects, assets or scenes, time 0, edit mode, not mobile.</summary>
        public static void Reset()
        {
            foreach (var go in roots.ToArray()) markDestroyed(go);
            foreach (var a in _assets) if (a.Value is GameObject go) markDestroyed(go); else a.Value.destroyed = true;
            roots.Clear();
            _assets.Clear();
            _scenes.Clear();
            _toDestroy.Clear();
            _pendingLoad = -1;
            playing = _building = false;
            Coroutines.clear();
            Time.reset();
            Application.isMobilePlatform = false;
            StandInState.reset();
        }

        /// <summary>The scene's objects without a parent, in hierarchy order (active or not; not assets).</summary>
        public static GameObject[] GetRootGameObjects() => roots.ToArray();

        /// <summary>Every T on an active scene object (not assets, not destroyed), in hierarchy order; enabled or not.</summary>
        internal static List<T> findAll<T>() where T : Component => sceneComponents().OfType<T>().ToList();

        /// <summary>Application.LoadLevel: the scene loads at the end of the frame.</summary>
        internal static void requestLoad(int index) => _pendingLoad = index;

        internal static Object findAsset(string path) => _assets.FirstOrDefault(a => a.Key == path).Value;

        internal static Object[] assetsUnder(string folder)
        {
            string prefix = folder.TrimEnd('/') + "/";
            return _assets.Where(a => a.Key.StartsWith(prefix, StringComparison.Ordinal)).Select(a => a.Value).ToArray();
        }

        /// <summary>The components of active scene objects, in hierarchy order.</summary>
        internal static IEnumerable<Component> sceneComponents()
        {
            foreach (var root in roots.ToArray())
                foreach (var go in root.transform.subtree(false))
                    foreach (var c in go.components.ToArray())
                        if (!c.destroyed) yield return c;
        }

        static List<Component> running() => sceneComponents().Where(c => c.live && c.started).ToList();
        static bool isRunning(Component c) => c.live && !c.destroyed;

        static void runStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = sceneComponents().Where(c => c.live && !c.started).ToList();
                if (pending.Count == 0) return;
                foreach (var c in pending)
                {
                    if (!c.live || c.started || c.destroyed) continue;
                    c.started = true;
                    Messages.send(c, "Start");
                }
            }
        }

        // ---- lifecycle ----

        /// <summary>Play mode, not destroyed, active in hierarchy, in the scene (not an asset).</summary>
        internal static bool isLive(GameObject go)
        {
            if (!playing || _building || go.destroyed || !go.activeInHierarchy) return false;
            var t = go.transform;
            while (t.parent != null) t = t.parent;
            return !t.gameObject.asset;
        }

        static void wakeScene()
        {
            foreach (var root in roots.ToArray()) wakeTree(root);
        }

        /// <summary>Awake (once) and OnEnable for each component, object by object in hierarchy order; objects an Awake turned off are skipped.</summary>
        static void wakeTree(GameObject go)
        {
            foreach (var g in go.transform.subtree(false))
                foreach (var c in g.components.ToArray())
                    wake(c);
        }

        internal static void wake(Component c)
        {
            if (c.destroyed || !isLive(c.gameObject)) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.send(c, "Awake");
            }
            if (c.isEnabled && !c.live && !c.destroyed && isLive(c.gameObject))
            {
                c.live = true;
                Messages.send(c, "OnEnable");
            }
        }

        static void disable(Component c)
        {
            if (!c.live) return;
            c.live = false;
            Messages.send(c, "OnDisable");
        }

        /// <summary>After SetActive or SetParent: wake what became live, disable what stopped being live.</summary>
        internal static void liveChanged(GameObject go, bool wasLive)
        {
            bool nowLive = isLive(go);
            if (nowLive && !wasLive) wakeTree(go);
            else if (wasLive && !nowLive)
                foreach (var g in go.transform.subtree(true).ToList())
                    foreach (var c in g.components.ToArray())
                    {
                        disable(c);
                        Coroutines.stop(c, false);
                    }
        }

        internal static void enabledChanged(Behaviour b)
        {
            if (!b.awoken || !isLive(b.gameObject)) return;
            if (b.enabled) wake(b);
            else disable(b);
        }

        // ---- destroy ----

        internal static void destroyLater(Object obj)
        {
            if (!playing) destroyNow(obj);
            else if (obj && !_toDestroy.Contains(obj)) _toDestroy.Add(obj);
        }

        /// <summary>OnDisable then OnDestroy (for components that woke), then the object is gone.</summary>
        internal static void destroyNow(Object obj)
        {
            if (!obj) return;
            switch (obj)
            {
                case GameObject go:
                    var comps = go.transform.subtree(true).SelectMany(g => g.components).ToList();
                    foreach (var c in comps) disable(c);
                    foreach (var c in comps) if (c.awoken) Messages.send(c, "OnDestroy");
                    foreach (var c in comps) Coroutines.stop(c, true);
                    go.transform.detach();
                    markDestroyed(go);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void markDestroyed(GameObject go)
        {
            foreach (var g in go.transform.subtree(true).ToList())
            {
                foreach (var c in g.components) { c.destroyed = true; c.live = false; }
                g.destroyed = true;
            }
        }
    }

    /// <summary>Finds and calls script messages by name: the most derived declaration, private ones too.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void send(Component c, string name)
        {
            var key = (c.GetType(), name);
            if (!_cache.TryGetValue(key, out var m)) _cache[key] = m = find(key.Item1, name, Array.Empty<object>());
            if (m != null) call(c, m, Array.Empty<object>());
        }

        /// <summary>A method taking the arguments is preferred to one taking none.</summary>
        internal static MethodInfo find(Type type, string name, object[] args)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo none = null;
                foreach (var m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) none = m;
                    else if (ps.Length == args.Length && takes(ps, args)) return m;
                }
                if (none != null) return none;
            }
            return null;
        }

        static bool takes(ParameterInfo[] ps, object[] args)
        {
            for (int i = 0; i < ps.Length; i++)
                if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
            return true;
        }

        /// <summary>An exception is printed and the caller goes on, as in Unity.</summary>
        internal static void call(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.logException(e.InnerException ?? e); }
        }
    }
}
