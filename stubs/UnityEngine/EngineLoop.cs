// The stand-in engine's player loop: the part of the Unity engine that owns the scene's roots,
// sends the MonoBehaviour messages and runs coroutines. The host (stubs/Player, the tests) calls
// Frame once a frame. Not an engine type; it exists because the engine is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        static readonly List<Transform> s_Roots = new List<Transform>();
        static readonly HashSet<Object> s_Kept = new HashSet<Object>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>Runs one frame of deltaTime game seconds: Start for new scripts, Update,
        /// coroutines, LateUpdate, end-of-frame coroutines, then the destroys that are due.</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Application.DeliverLogs();
            var pending = s_NextFrame.ToArray();
            s_NextFrame.Clear();
            foreach (var action in pending) action();
            var live = s_Behaviours.ToArray();
            foreach (var b in live)
            {
                if (b.m_Started || !b.isActiveAndEnabled) continue;
                b.m_Started = true;
                var r = Call(b, "Start") as IEnumerator;
                if (r != null) StartCoroutine(b, r);
            }
            foreach (var b in live)
                if (b.m_Started && b.isActiveAndEnabled) Send(b, "Update");
            RunInvokes();
            ResumeCoroutines(false);
            foreach (var b in live)
                if (b.m_Started && b.isActiveAndEnabled) Send(b, "LateUpdate");
            var events = new List<Event>(Input.s_KeyEvents) { new Event { type = EventType.Layout }, new Event { type = EventType.Repaint } };
            foreach (var e in events)
            {
                Event.current = e;
                foreach (var b in live)
                    if (b.m_Started && b.isActiveAndEnabled) Send(b, "OnGUI");
            }
            Event.current = null;
            ResumeCoroutines(true);
            RunDestroys();
            Input.EndFrame();
        }

        /// <summary>The host reports a key or mouse button (KeyCode.Mouse0...) pressed.</summary>
        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void ReleaseKey(KeyCode key) { Input.Release(key); }

        /// <summary>The host reports where the pointer is, in screen pixels from the bottom left.</summary>
        public static void MoveMouse(Vector3 position) { Input.mousePosition = position; }

        /// <summary>The host reports the fingers on the screen.</summary>
        public static void SetTouches(params Touch[] touches) { Input.SetTouches(touches); }

        internal static void AddRoot(Transform t) { if (!s_Roots.Contains(t)) s_Roots.Add(t); }

        internal static void RemoveRoot(Transform t) { s_Roots.Remove(t); }

        internal static int RootIndex(Transform t) { return s_Roots.IndexOf(t); }

        internal static IEnumerable<Transform> Roots() { return s_Roots.ToArray(); }

        /// <summary>Keeps the object's root through single scene loads, as DontDestroyOnLoad does.</summary>
        internal static void KeepOnLoad(Object o)
        {
            var t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            s_Kept.Add(t != null ? t.root : o);
        }

        /// <summary>A single scene load: every root object that was not kept is destroyed.</summary>
        internal static void DestroyUnkept()
        {
            s_Kept.RemoveWhere(o => !o);
            foreach (var root in s_Roots.ToArray())
                if (!s_Kept.Contains(root) && root.gameObject) root.gameObject.DestroyNow();
        }

        static readonly List<Action> s_NextFrame = new List<Action>();

        /// <summary>Work that ends on the next frame (scene loads), run at its start.</summary>
        internal static void NextFrame(Action action) { s_NextFrame.Add(action); }

        /// <summary>Runs then at the start of the first frame on which ready is true (work done
        /// on another thread, such as a web request, ends on the main thread).</summary>
        internal static void When(Func<bool> ready, Action then)
        {
            NextFrame(() =>
            {
                if (ready()) then();
                else When(ready, then);
            });
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            var found = new List<Object>();
            foreach (var root in s_Roots.ToArray()) Collect(root, type, includeInactive, found);
            return found;
        }

        static void Collect(Transform t, Type type, bool includeInactive, List<Object> into)
        {
            var go = t.gameObject;
            if (!includeInactive && !go.activeInHierarchy) return;
            if (type.IsInstanceOfType(go)) into.Add(go);
            go.CollectOwn(type, into);
            foreach (var c in t.m_Children.ToArray()) Collect(c, type, includeInactive, into);
        }

        /// <summary>Calls a message method of a component, by name, with no arguments; an exception
        /// is logged, as the engine does.</summary>
        internal static void Send(Component c, string message)
        {
            if (message == "Awake" && c is MonoBehaviour mb && !s_Behaviours.Contains(mb)) s_Behaviours.Add(mb);
            var r = Call(c, message);
            if (r is IEnumerator e && c is MonoBehaviour owner && owner.gameObject.activeInHierarchy) StartCoroutine(owner, e);
        }

        /// <summary>The script whose message method or coroutine is running, or null.</summary>
        internal static Object Running { get; private set; }

        internal static object Call(Object c, string method, params object[] args)
        {
            var m = Method(c.GetType(), method, args.Length);
            if (m == null) return null;
            var caller = Running;
            Running = c;
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException, c);
                return null;
            }
            finally
            {
                Running = caller;
            }
        }

        internal static MethodInfo Method(Type type, string name, int argCount)
        {
            var key = new KeyValuePair<Type, string>(type, name + "/" + argCount);
            if (s_Methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition) { found = m; break; }
            s_Methods[key] = found;
            return found;
        }

        internal static void Forget(Component c)
        {
            if (c is MonoBehaviour mb) s_Behaviours.Remove(mb);
            StopCoroutines(c);
            CancelInvokes(c, null);
        }

        /// <summary>A method of a script called by name after a delay, and again every rate
        /// seconds when rate is above 0 (MonoBehaviour.Invoke, InvokeRepeating).</summary>
        sealed class Invocation
        {
            internal MonoBehaviour m_Owner;
            internal string m_Method;
            internal float m_At;
            internal float m_Rate;
        }

        static readonly List<Invocation> s_Invokes = new List<Invocation>();

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            s_Invokes.Add(new Invocation { m_Owner = owner, m_Method = method, m_At = Time.time + Math.Max(0f, delay), m_Rate = rate });
        }

        internal static void CancelInvokes(Component owner, string method)
        {
            s_Invokes.RemoveAll(i => ReferenceEquals(i.m_Owner, owner) && (method == null || i.m_Method == method));
        }

        internal static bool IsInvoking(Component owner, string method)
        {
            return s_Invokes.Exists(i => ReferenceEquals(i.m_Owner, owner) && (method == null || i.m_Method == method));
        }

        /// <summary>Calls the invocations that are due, earliest first; they run whether or not the
        /// script is enabled, until it is destroyed or they are cancelled.</summary>
        static void RunInvokes()
        {
            var due = s_Invokes.FindAll(i => i.m_At <= Time.time);
            due.Sort((a, b) => a.m_At.CompareTo(b.m_At));
            foreach (var i in due)
            {
                if (!s_Invokes.Contains(i)) continue;
                if (i.m_Rate > 0f) i.m_At += i.m_Rate;
                else s_Invokes.Remove(i);
                if (!i.m_Owner)
                {
                    s_Invokes.Remove(i);
                    continue;
                }
                if (Method(i.m_Owner.GetType(), i.m_Method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + i.m_Owner.GetType().Name + "." + i.m_Method + " couldn't be called.");
                else Call(i.m_Owner, i.m_Method);
            }
        }

        internal static void ScheduleDestroy(Object o, float at)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(o, at));
        }

        static void RunDestroys()
        {
            var due = s_Destroys.FindAll(p => p.Value <= Time.time);
            s_Destroys.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due)
                if (p.Key) p.Key.DestroyNow();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, object routine)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (co.m_Owner == owner && (co == routine || co.m_Routine == routine)) Finish(co);
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (ReferenceEquals(co.m_Owner, owner)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done || (co.m_Wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (Ready(co)) Advance(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            var w = co.m_Wait;
            if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil;
            if (w is Coroutine other) return other.m_Done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        /// <summary>Runs a coroutine to its next wait. A yielded IEnumerator runs nested, at once;
        /// when it ends, the one that yielded it goes on.</summary>
        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool more;
                var caller = Running;
                Running = co.m_Owner;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, co.m_Owner);
                    Finish(co);
                    return;
                }
                finally
                {
                    Running = caller;
                }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) Finish(co);
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = y;
                if (y is WaitForSeconds s) co.m_WaitUntil = Time.time + s.m_Seconds;
                return;
            }
        }
    }
}
