// Stand-in for the Unity player loop: not a Unity API but the host side of the engine stand-in.
// The program that plays the scenes (the example, the tests) builds a scene through sceneBuilder
// and drives frames, input and application events through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static List<Component> pendingAwake;
        static string pendingScene;
        static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();
        static readonly List<string> sceneOrder = new List<string>();

        /// <summary>Builds the named scene's objects; false when the scene is unknown.</summary>
        public static Func<string, bool> sceneBuilder;
        public static string activeScene { get; private set; } = "";
        /// <summary>The last scene that was asked for and could not be built, or null.</summary>
        public static string missingScene { get; private set; }
        public static bool quitRequested { get; internal set; }
        public static IEnumerable<GameObject> sceneObjects => objects.Where(g => !g.destroyed);

        // Scenes

        public static void LoadScene(string name)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
            activeScene = name;
            missingScene = null;
            if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
            pendingAwake = new List<Component>();
            bool built;
            try { built = sceneBuilder != null && sceneBuilder(name); }
            finally
            {
                var awake = pendingAwake;
                pendingAwake = null;
                foreach (var c in awake) Added(c);
            }
            if (!built)
            {
                missingScene = name;
                Console.Error.WriteLine("scene " + name + " can't be built");
                return;
            }
            // OnLevelWasLoaded gets the scene's place in the order of first loads since the last
            // Reset, e.g. 1 for the second scene ever loaded, where Unity passes the build index.
            int index = sceneOrder.IndexOf(name);
            foreach (var g in objects.ToList()) Send(g, "OnLevelWasLoaded", new object[] { index });
        }

        internal static void RequestScene(string name, AsyncOperation op = null)
        {
            pendingScene = name;
            if (op != null) pendingOperations.Add(op);
        }

        // Frames

        public static void Frame()
        {
            Time.BeginFrame();
            foreach (var b in Behaviours().Where(b => !b.started && b.awoken).ToList())
            {
                if (b.destroyed || !b.isActiveAndEnabled) continue;
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started).ToList())
                if (!b.destroyed && b.isActiveAndEnabled) Send(b, "Update");
            foreach (var b in Behaviours().ToList())
                foreach (var co in b.routines.ToList()) co.Resume();
            foreach (var b in Behaviours().Where(b => b.started).ToList())
                if (!b.destroyed && b.isActiveAndEnabled) Send(b, "LateUpdate");
            EndFrame();
        }

        static void EndFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            Input.EndFrame();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                // The requested scene loads at the end of the frame that asked for it and its
                // operations finish at once, where Unity's asynchronous load takes later frames.
                foreach (var op in pendingOperations) op.isDone = true;
                pendingOperations.Clear();
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToList().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>().Where(b => !b.destroyed);

        // Application events, sent to every object as the player does.

        public static void Focus(bool focus) => Broadcast("OnApplicationFocus", focus);
        public static void Pause(bool pause) => Broadcast("OnApplicationPause", pause);
        public static void Quit()
        {
            Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
            quitRequested = true;
        }
        static void Broadcast(string message, object arg)
        {
            foreach (var g in objects.ToList()) Send(g, message, arg == null ? null : new[] { arg });
        }

        /// <summary>Destroys every object and sets time back, so a test starts from nothing.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            destroyQueue.Clear();
            pendingScene = null;
            pendingOperations.Clear();
            sceneOrder.Clear();
            activeScene = "";
            missingScene = null;
            quitRequested = false;
            Application.targetFrameRate = -1;
            Time.Reset();
            Input.EndFrame();
        }

        // Lifecycle

        internal static void Added(Component c)
        {
            if (pendingAwake != null) { pendingAwake.Add(c); return; }
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            Send(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) { c.enabledOnce = true; Send(c, "OnEnable"); }
        }

        internal static void Activate(GameObject go)
        {
            if (pendingAwake != null) return;
            foreach (var g in go.Tree().Where(g => g.activeInHierarchy).ToList())
                foreach (var c in g.components.ToList())
                {
                    if (!c.awoken) Wake(c);
                    else if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
                }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var g in go.Tree().ToList())
                foreach (var c in g.components.ToList())
                {
                    if (c is Behaviour b && b.awoken && b.enabled) Send(c, "OnDisable");
                    foreach (var co in c.routines) co.done = true;
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                // Every component hears OnDestroy while its siblings still stand.
                bool active = go.activeInHierarchy;
                var tree = go.Tree().Reverse().ToList();
                foreach (var c in tree.SelectMany(g => g.components).ToList()) Farewell(c, active);
                foreach (var g in tree)
                {
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            Farewell(c, active);
            c.destroyed = true;
        }

        static void Farewell(Component c, bool active)
        {
            if (c.destroyed || c.farewell) return;
            c.farewell = true;
            foreach (var co in c.routines) co.done = true;
            if (c.awoken)
            {
                if (active && c is Behaviour b && b.enabled) Send(c, "OnDisable");
                Send(c, "OnDestroy");
            }
        }

        // Messages: the named method of the object's type or a base type, public or not.

        internal static void Send(GameObject go, string message, object[] args = null)
        {
            foreach (var c in go.components.ToList()) if (c is MonoBehaviour && !c.destroyed) Send(c, message, args);
        }

        internal static void Send(Component c, string message, object[] args = null)
        {
            var m = Find(c.GetType(), message, args?.Length ?? 0) ?? (args != null ? Find(c.GetType(), message, 0) : null);
            if (m == null) return;
            // An exception from the method leaves Send and stops the caller's loop, e.g. the rest
            // of a Frame, where Unity logs it and goes on with the other objects.
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo Find(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethod);
            return methods[(type, name, argc)] = found;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitFor;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        bool Waiting()
        {
            switch (waitFor)
            {
                case WaitForSeconds _: return Time.time < resumeAt;
                case Coroutine co: return !co.done;
                case AsyncOperation op: return !op.isDone;
                default: return false;
            }
        }

        int steppedAt = -1;

        // From the frame loop: a routine runs once a frame, so one started this frame waits.
        internal void Resume()
        {
            if (steppedAt != Time.frameCount) Step();
        }

        internal void Step()
        {
            steppedAt = Time.frameCount;
            if (done) { owner.routines.Remove(this); return; }
            if (Waiting()) return;
            waitFor = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = y;
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
            done = true;
            owner.routines.Remove(this);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Only isDone is kept here, where Unity's AsyncOperation also has progress,
        /// allowSceneActivation and a completed event.
        /// </summary>
        public bool isDone { get; internal set; }
    }
}
