// Stand-in for Unity's player loop: the scene table the host fills, frames (Start, Update,
// coroutines, LateUpdate, then destroys and level loads), and message calls by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static AsyncOperation pendingOperation;

        /// <summary>The seconds one frame lasts in Time.</summary>
        public static float frameSeconds = 1f / 30f;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return roots.ToList().SelectMany(Tree);
        }
        static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));
        }

        /// <summary>Destroys every object of the scene, those kept on load too, and forgets pending loads.</summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToList()) DestroyNow(g);
            destroyQueue.Clear();
            lock (AndroidJavaObject.messages) AndroidJavaObject.messages.Clear();
            pendingScene = null;
            Time.time = 0;
            Time.frameCount = 0;
        }

        /// <summary>Builds the named scene after destroying every object not kept with DontDestroyOnLoad.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' is not in the scene table"); return; }
            foreach (GameObject g in roots.ToList()) if (!g.keepOnLoad) DestroyNow(g);
            Application.loadedLevelName = name;
            build();
        }

        internal static AsyncOperation QueueScene(string name)
        {
            pendingScene = name;
            return pendingOperation = new AsyncOperation();
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            // Each frame adds the fixed frameSeconds to Time.time, while Unity measures deltaTime
            // from real elapsed time. At the default of 1/30, thirty frames add one second.
            Time.deltaTime = frameSeconds;
            Time.time += frameSeconds;
            AndroidJavaObject.DeliverMessages();
            List<MonoBehaviour> live = AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live)
                if (b.live && !b.started && !destroyQueue.Contains(b) && !destroyQueue.Contains(b.gameObject)) { b.started = true; Invoke(b, "Start", null); }
            foreach (var b in live) if (b.live) Invoke(b, "Update", null);
            foreach (var b in live) foreach (var c in b.coroutines.ToList()) if (b.live) c.Resume();
            foreach (var b in live) if (b.live) Invoke(b, "LateUpdate", null);
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                pendingOperation.isDone = true;
            }
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Runs frames until the condition holds or the real time runs out; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, double seconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Frame();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform.children.ToList()) DestroyNow(t.gameObject);
                g.destroyed = true;
                foreach (var c in g.components.ToList()) DestroyNow(c);
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is Transform && !c.gameObject.destroyed) { DestroyNow(c.gameObject); return; }
                if (c is Behaviour b)
                {
                    b.Sleep();
                    if (b.awoken) Invoke(b, "OnDestroy", null);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderByDescending(m => m.GetParameters().Length == (value == null ? 0 : 1)).ToList();
                if (found.Count > 0) return found[0];
            }
            return null;
        }

        /// <summary>Calls a message method by name as Unity does; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Invoke(Behaviour target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name, value);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            object result;
            try { result = m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
            // Any message method that returns an IEnumerator runs here as a coroutine, Update and
            // LateUpdate included. Unity does not run Update or LateUpdate as coroutines.
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine, name);
            return true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>A running coroutine: steps once a frame once what it waits for is ready; nested routines run inside it.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        object waiting;
        float waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop() { done = true; owner.coroutines.Remove(this); }

        bool Ready()
        {
            switch (waiting)
            {
                case WaitForSeconds _: return Time.time >= waitUntil;
                case WWW w: return w.isDone;
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                // WaitForEndOfFrame falls here, so it resumes on the next frame after Update, as
                // yield return null does. Unity resumes it at the end of the same frame, after
                // rendering.
                default: return true;
            }
        }

        internal void Resume() { if (!done && Ready()) Step(); }

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                waiting = top.Current;
                if (waiting is IEnumerator nested) { stack.Push(nested); continue; }
                if (waiting is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
                return;
            }
        }
    }
}
