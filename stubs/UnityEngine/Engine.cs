// Stand-in for Unity's player loop, driven by the host one Frame() at a time: the single-thread
// SynchronizationContext that awaits resume on, the object registry, pending waits, the clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs a simulated player loop that the host drives one Frame() call at a time. Each frame
    /// takes the actions posted to the installed EngineContext under a lock, starts woken but
    /// unstarted behaviours and then updates started ones. It then queues the continuations of
    /// finished waits for the next frame, completes async operations that are due, and moves
    /// end-of-frame actions to that queue. Last, it destroys deferred objects, purges destroyed
    /// entries and advances both clocks. Objects made while a scene builder runs belong to that
    /// scene and wake only after the outermost build ends. Reset clears all of this and installs a
    /// fresh context.
    /// </summary>
    public static class Engine
    {
        public static string PersistentDataPath = Path.Combine(Environment.CurrentDirectory, "PersistentData");
        public static string StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string RemoteSettingsFile = Path.Combine(Environment.CurrentDirectory, "remote-settings.json");

        /// <summary>Errors and exceptions logged, kept even while logging is off.</summary>
        public static List<string> Errors = new List<string>();

        internal static readonly List<GameObject> GameObjects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        internal static readonly List<SceneData> LoadedScenes = new List<SceneData>();
        internal static SceneData ActiveScene;
        internal static SceneData KeptScene;
        internal static int FrameIndex;
        internal static double Realtime;
        internal static double GameTime;

        private static readonly object _lock = new object();
        private static List<Action> _posted = new List<Action>();
        private static readonly List<(CustomYieldInstruction wait, Action then)> _waits = new List<(CustomYieldInstruction, Action)>();
        private static readonly List<Action> _endOfFrame = new List<Action>();
        private static readonly List<(AsyncOperation op, int frame)> _operations = new List<(AsyncOperation, int)>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<Component> _deferredAwake = new List<Component>();
        private static readonly Stack<SceneData> _building = new Stack<SceneData>();
        private static readonly Dictionary<(Type, string, Type), MethodInfo> _methods = new Dictionary<(Type, string, Type), MethodInfo>();
        private static EngineContext _context = new EngineContext();

        /// <summary>
        /// Every frame lasts the same simulated time, 1/targetFrameRate or 1/60 of a second,
        /// whereas Unity measures the real time elapsed, so no frame here is ever slow or late.
        /// </summary>
        internal static float Step => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

        /// <summary>Runs one frame; returns the continuations, actions, waits and operations done.</summary>
        public static int Frame()
        {
            InstallContext();
            FrameIndex++;
            List<Action> posted;
            lock (_lock)
            {
                posted = _posted;
                _posted = new List<Action>();
            }

            var work = posted.Count;
            posted.ForEach(Guard);
            var behaviours = Components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);
            foreach (var b in behaviours)
            {
                if (!b._started && b._awoken && !b._destroyed && b.isActiveAndEnabled)
                {
                    b._started = true;
                    Call(b, "Start");
                }
            }

            foreach (var b in behaviours)
            {
                if (b._started && !b._destroyed && b.isActiveAndEnabled)
                {
                    Call(b, "Update");
                }
            }

            foreach (var pending in _waits.ToArray())
            {
                // A predicate that throws ends its wait without resuming it, as it ends a coroutine.
                bool? done = null;
                Guard(() => done = !pending.wait.keepWaiting);
                if (done != false)
                {
                    _waits.Remove(pending);
                }

                if (done == true)
                {
                    Enqueue(pending.then);
                    work++;
                }
            }

            foreach (var pending in _operations.FindAll(p => p.frame <= FrameIndex))
            {
                _operations.Remove(pending);
                pending.op.Complete();
                work++;
            }

            work += _endOfFrame.Count;
            _endOfFrame.ForEach(Enqueue);
            _endOfFrame.Clear();
            var toDestroy = _toDestroy.ToArray();
            _toDestroy.Clear();
            Array.ForEach(toDestroy, Object.DestroyNow);
            GameObjects.RemoveAll(o => o._destroyed);
            Components.RemoveAll(c => c._destroyed);
            Realtime += Step;
            GameTime += Time.deltaTime;
            return work;
        }

        public static void NextFrame(Action action) => Enqueue(action);

        public static void RegisterScene(string name, Action build)
        {
            InstallContext();
            Builders[name] = build;
        }

        /// <summary>Sends OnApplicationPause(paused) to every live behaviour.</summary>
        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

        /// <summary>Destroys everything and forgets scenes, waits and time, so a test can boot afresh.</summary>
        public static void Reset()
        {
            foreach (var go in GameObjects.ToArray())
            {
                Object.DestroyNow(go);
            }

            GameObjects.Clear();
            Components.Clear();
            Builders.Clear();
            LoadedScenes.Clear();
            ActiveScene = KeptScene = null;
            lock (_lock)
            {
                _posted.Clear();
                // Continuations captured before the reset post to the old context and are dropped.
                _context = new EngineContext();
            }

            _waits.Clear();
            _endOfFrame.Clear();
            _operations.Clear();
            _toDestroy.Clear();
            _deferredAwake.Clear();
            _building.Clear();
            FrameIndex = 0;
            Realtime = GameTime = 0;
            Time.timeScale = 1f;
            Application.targetFrameRate = -1;
            Debug.unityLogger.logEnabled = true;
            Errors.Clear();
            RemoteSettings.Clear();
            AssetBundle.Loaded.Clear();
            InstallContext();
        }

        internal static void InstallContext()
        {
            if (SynchronizationContext.Current != _context)
            {
                SynchronizationContext.SetSynchronizationContext(_context);
            }
        }

        internal static void Enqueue(Action action) => Post(action, _context);

        private static void Post(Action action, EngineContext from)
        {
            lock (_lock)
            {
                if (from == _context)
                {
                    _posted.Add(action);
                }
            }
        }

        internal static void AddWait(CustomYieldInstruction wait, Action then) => _waits.Add((wait, then));

        internal static void AddEndOfFrame(Action then) => _endOfFrame.Add(then);

        internal static void CompleteNextFrame(AsyncOperation op) => _operations.Add((op, FrameIndex + 1));

        internal static void DestroyLater(Object obj) => _toDestroy.Add(obj);

        internal static void Register(GameObject go)
        {
            go._scene = _building.Count > 0 ? _building.Peek() : ActiveScene;
            GameObjects.Add(go);
        }

        internal static void Register(Component component) => Components.Add(component);

        /// <summary>Runs a scene's builder; its objects wake only once the whole scene is built.</summary>
        internal static void BuildScene(SceneData scene, Action build)
        {
            _building.Push(scene);
            Guard(build);
            _building.Pop();
            if (_building.Count == 0)
            {
                var pending = _deferredAwake.ToArray();
                _deferredAwake.Clear();
                Array.ForEach(pending, TryAwake);
            }
        }

        internal static void UnloadNow(SceneData scene)
        {
            foreach (var go in GameObjects.ToArray())
            {
                if (go.transform.parent == null && go._scene == scene)
                {
                    Object.DestroyNow(go);
                }
            }

            scene.isLoaded = false;
            LoadedScenes.Remove(scene);
            if (ActiveScene == scene)
            {
                ActiveScene = LoadedScenes.Count > 0 ? LoadedScenes[0] : null;
            }
        }

        /// <summary>Calls Awake once, when the component's object is active in the hierarchy.</summary>
        internal static void TryAwake(Component component)
        {
            if (component._awoken || component._destroyed || !component.gameObject.activeInHierarchy)
            {
                return;
            }

            if (_building.Count > 0)
            {
                _deferredAwake.Add(component);
                return;
            }

            component._awoken = true;
            if (component is MonoBehaviour)
            {
                Call(component, "Awake");
            }
        }

        internal static void AwakeTree(GameObject root)
        {
            if (root.activeInHierarchy)
            {
                Array.ForEach(root._components.ToArray(), TryAwake);
                foreach (Transform child in root.transform)
                {
                    AwakeTree(child.gameObject);
                }
            }
        }

        internal static void Broadcast(string method, object arg)
        {
            InstallContext();
            foreach (var component in Components.ToArray())
            {
                if (component is MonoBehaviour && !component._destroyed)
                {
                    Call(component, method, arg);
                }
            }
        }

        /// <summary>
        /// Calls the most derived method of that name (any visibility, base classes too), taking
        /// the argument if it has a matching parameter, else none.
        /// </summary>
        internal static void Call(Component target, string name, object arg = null)
        {
            var method = (arg == null ? null : FindMethod(target.GetType(), name, arg.GetType()))
                         ?? FindMethod(target.GetType(), name, null);
            if (method != null)
            {
                var args = method.GetParameters().Length == 1 ? new[] { arg } : null;
                Guard(() => method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null));
            }
        }

        private static MethodInfo FindMethod(Type type, string name, Type argType)
        {
            var key = (type, name, argType);
            if (!_methods.TryGetValue(key, out var found))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; t != typeof(Component) && found == null; t = t.BaseType)
                {
                    found = Array.Find(t.GetMethods(flags), m => m.Name == name && Fits(m.GetParameters(), argType));
                }

                _methods[key] = found;
            }

            return found;
        }

        private static bool Fits(ParameterInfo[] parameters, Type argType) => argType == null
            ? parameters.Length == 0
            : parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(argType);

        /// <summary>Runs the action; an exception is logged as Unity logs it, never thrown on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private sealed class EngineContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Engine.Post(() => d(state), this);

            /// <summary>
            /// Runs the callback at once on the calling thread, unlike Unity's context, which from
            /// another thread queues the callback for the main thread and blocks until it has run.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => d(state);

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
