// Stand-in for the Unity engine: the player loop that the host steps (a simulated clock), scene
// loading, the messages sent to behaviours and the running of coroutines. Engine itself is the
// host's handle on it and has no counterpart in the engine's scripting API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class SceneData
        {
            internal int buildIndex;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<SceneData> scenes = new List<SceneData>();
        internal static SceneData activeScene;
        internal static SceneData building;
        internal static int frame;

        static readonly List<(Action action, int frame)> later = new List<(Action, int)>();
        static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<(AsyncOperation operation, int buildIndex, LoadSceneMode mode)> loads = new List<(AsyncOperation, int, LoadSceneMode)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        /// <summary>The host's builder for each build index: it makes the scene's objects as the scene file would.</summary>
        public static readonly Dictionary<int, Action> SceneBuilders = new Dictionary<int, Action>();

        /// <summary>The network switch: while false, web requests and backend calls fail.</summary>
        public static bool Online = true;

        public static int FrameRate = 30;

        /// <summary>A fresh engine: every object gone, the clock at zero, nothing saved.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
                go.live = false;
            }
            objects.Clear();
            scenes.Clear();
            activeScene = building = null;
            later.Clear();
            destroyQueue.Clear();
            loads.Clear();
            SceneBuilders.Clear();
            Online = true;
            frame = 0;
            fixedTime = 0;
            Time.time = 0;
            PlayerPrefs.DeleteAll();
            DG.Tweening.DOTween.KillAll();
            PlayFab.PlayFabClientAPI.Reset();
            Purchasing.UnityPurchasing.Reset();
            AdinCube.Reset();
            Facebook.Unity.FB.Reset();
        }

        /// <summary>An object kept out of every scene, as a prefab asset is: it gets no messages, its clones do.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name) { prefab = true };
            go.sceneData = null;
            return go;
        }

        /// <summary>Runs an action on a later frame, before the behaviours' updates.</summary>
        public static void Later(Action action, int frames = 1) => later.Add((action, frame + frames));

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Run(float seconds) => Step((int)Math.Round(seconds * FrameRate));

        static void Frame()
        {
            frame++;
            // Each frame moves the clock by exactly 1/FrameRate, about 0.033 seconds at 30,
            // however long the frame really took, unlike the engine, whose frame time varies.
            Time.deltaTime = 1f / FrameRate;
            Time.time += Time.deltaTime;

            var due = later.Where(l => l.frame <= frame).ToList();
            later.RemoveAll(l => l.frame <= frame);
            foreach (var (action, _) in due) Guard(action);

            foreach (var load in loads.ToArray())
            {
                // A load that is allowed to activate is built and marked done within a single
                // frame here, whereas the engine spreads loading over several frames.
                load.operation.progress = 0.9f;
                if (!load.operation.allowSceneActivation) continue;
                loads.Remove(load);
                LoadScene(load.buildIndex, load.mode);
                load.operation.progress = 1f;
                load.operation.isDone = true;
            }

            foreach (var mb in Behaviours())
            {
                if (mb.started || !mb.onEnableCalled || !mb.gameObject.live) continue;
                mb.started = true;
                Call(mb, "Start");
            }

            float deltaTime = Time.deltaTime;
            while (fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                foreach (var go in objects.ToArray())
                    if (go.live)
                        foreach (var rb in go.components.OfType<Rigidbody>()) rb.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = deltaTime;

            Send("Update");
            foreach (var go in objects.ToArray())
                if (go.live)
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                        foreach (var coroutine in mb.coroutines.ToArray())
                            if (!coroutine.stopped && coroutine.frame != frame && Ready(coroutine)) Advance(mb, coroutine);
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            Send("LateUpdate");

            var toDestroy = destroyQueue.Where(d => d.time <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.time <= Time.time);
            foreach (var (target, _) in toDestroy) DestroyNow(target);
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(go => go.live).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        static void Send(string message)
        {
            foreach (var mb in Behaviours())
                if (mb.started && mb.onEnableCalled && !mb.destroyed && mb.gameObject.live) Call(mb, message);
        }

        internal static void Call(MonoBehaviour mb, string name, object argument = null)
        {
            var key = (mb.GetType(), name);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                messages[key] = method;
            }
            if (method == null) return;
            try { method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Brings a hierarchy's messages in line with whether each object is now active.</summary>
        internal static void Sync(GameObject go)
        {
            bool now = go.activeInHierarchy && (building == null || go.sceneData != building);
            if (now != go.live)
            {
                go.live = now;
                foreach (var c in go.components.ToArray())
                {
                    if (go.live != now) break;
                    if (c is MonoBehaviour mb && !mb.destroyed)
                    {
                        if (now) Activate(mb);
                        else Disable(mb, true);
                    }
                }
            }
            foreach (var child in go.transform.children.ToArray()) Sync(child.gameObject);
        }

        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledValue && !mb.onEnableCalled && mb.gameObject.live && !mb.destroyed)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour mb, bool objectInactive = false)
        {
            if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
            if (objectInactive) mb.StopAllCoroutines();
        }

        static bool Ready(Coroutine coroutine)
        {
            switch (coroutine.waitingFor)
            {
                case WaitForSeconds _: return Time.time >= coroutine.resumeAt;
                case AsyncOperation operation: return operation.isDone;
                // Anything else that is yielded, including a nested coroutine or enumerator,
                // resumes on the next frame here, whereas Unity waits for a yielded nested
                // coroutine to finish.
                default: return true;
            }
        }

        internal static void Advance(MonoBehaviour mb, Coroutine coroutine)
        {
            coroutine.frame = frame;
            bool more;
            try { more = coroutine.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (coroutine.stopped) return;
            if (!more)
            {
                coroutine.stopped = true;
                mb.coroutines.Remove(coroutine);
                return;
            }
            coroutine.waitingFor = coroutine.routine.Current;
            if (coroutine.waitingFor is WaitForSeconds wait) coroutine.resumeAt = Time.time + wait.seconds;
        }

        internal static void DestroyLater(Object target, float delay)
        {
            if (!Object.IsNull(target)) destroyQueue.Add((target, Time.time + delay));
        }

        internal static void DestroyNow(Object target)
        {
            switch (target)
            {
                case GameObject go:
                    if (go.destroyed) return;
                    foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                    foreach (var c in go.components.ToArray()) DestroyNow(c);
                    go.destroyed = true;
                    go.live = false;
                    go.transform.Detach();
                    objects.Remove(go);
                    break;
                case Component c:
                    if (c.destroyed) return;
                    if (c is MonoBehaviour mb)
                    {
                        if (mb.gameObject.live) Disable(mb, true);
                        if (mb.awoken) Call(mb, "OnDestroy");
                    }
                    c.destroyed = true;
                    break;
                default:
                    if (!ReferenceEquals(target, null)) target.destroyed = true;
                    break;
            }
        }

        internal static AsyncOperation LoadSceneAsync(int buildIndex, LoadSceneMode mode)
        {
            var operation = new AsyncOperation();
            loads.Add((operation, buildIndex, mode));
            return operation;
        }

        internal static void LoadScene(int buildIndex, LoadSceneMode mode)
        {
            // An index with no builder throws here, while the engine's SceneManager logs an error
            // and loads nothing.
            if (!SceneBuilders.TryGetValue(buildIndex, out var builder))
                throw new ArgumentException($"Scene with build index {buildIndex} is not in the build");
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in objects.Where(o => o.transform.parent is null && !o.keptOnLoad && !o.prefab).ToList()) DestroyNow(go);
                scenes.Clear();
            }
            var scene = new SceneData { buildIndex = buildIndex };
            scenes.Add(scene);
            if (mode == LoadSceneMode.Single || activeScene == null) activeScene = scene;
            building = scene;
            try { builder(); }
            finally { building = null; }
            foreach (var go in objects.Where(o => o.sceneData == scene && o.transform.parent is null).ToList()) Sync(go);
        }

        internal static void UnloadScene(int buildIndex)
        {
            var scene = scenes.FirstOrDefault(s => s.buildIndex == buildIndex);
            if (scene == null) return;
            foreach (var go in objects.Where(o => o.sceneData == scene && o.transform.parent is null).ToList()) DestroyNow(go);
            scenes.Remove(scene);
            if (activeScene == scene) activeScene = scenes.FirstOrDefault();
        }
    }
}
