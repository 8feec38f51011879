// Stand-in for Unity's MonoBehaviour, coroutines, Time, Input and KeyCode, and for the engine's player loop
// (PlayerLoop.Frame), which the host and the tests call once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        // Runs the routine at once up to its first yield; the player loop resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            routines.Add(c);
            Coroutine.running.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines.ToArray()) c.Stop();
            routines.Clear();
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate : YieldInstruction { }

    // A running routine: a stack of enumerators (a yielded IEnumerator runs to its end before its caller goes on).
    public class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal bool done;
        object wait;
        double until;
        int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal void Stop() { done = true; stack.Clear(); }

        // Anything yielded waits at least for the next frame.
        internal bool Ready()
        {
            if (PlayerLoop.frame <= frame) return false;
            if (wait is WaitForSeconds) return Time.t >= until - 1e-5;
            if (wait is WWW www) return www.isDone;
            if (wait is Coroutine c) return c.done;
            return true;
        }

        internal void Step()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogError(ex); Stop(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator inner) { stack.Push(inner); continue; }
                wait = y;
                frame = PlayerLoop.frame;
                if (y is WaitForSeconds w) until = Time.t + w.seconds;
                return;
            }
            done = true;
        }
    }

    public static class PlayerLoop
    {
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // One frame: Start (once) on active behaviours, then Update, FixedUpdate, then the coroutines;
        // objects added during the frame take part from the next one. Keys pressed before it are cleared after it.
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.t += deltaTime;
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject r in GameObject.roots.ToArray()) list.AddRange(GameObject.Behaviours(r));
            foreach (MonoBehaviour m in list)
            {
                if (m.started || !Live(m)) continue;
                m.started = true;
                GameObject.AwakeOnce(m);
                Call(m, "Start");
            }
            foreach (MonoBehaviour m in list) if (Live(m)) Call(m, "Update");
            foreach (MonoBehaviour m in list) if (Live(m)) Call(m, "FixedUpdate");
            foreach (Coroutine c in Coroutine.running.ToArray())
                if (!c.done && Live(c.owner) && c.Ready()) c.Step();
            foreach (Coroutine c in Coroutine.running.ToArray())
                if (c.done) { Coroutine.running.Remove(c); c.owner.routines.Remove(c); }
            Input.keys.Clear();
        }

        static bool Live(MonoBehaviour m) { return m && m.enabled && m.gameObject.activeInHierarchy; }

        // Calls a parameterless instance method (public or private, declared on the type or a base) if there is one;
        // an exception is logged and the frame goes on, as in the engine.
        internal static void Call(object target, string name)
        {
            Type type = target.GetType();
            MethodInfo mi;
            if (!methods.TryGetValue((type, name), out mi))
            {
                for (Type t = type; t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = mi;
            }
            if (mi == null) return;
            try { mi.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception ex) { Debug.LogError(ex); }
        }
    }

    public static class Time
    {
        internal static double t;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        UpArrow = 1001,
        DownArrow = 1002,
        LeftArrow = 1003,
        RightArrow = 1004,
        JoystickButton0 = 330
    }

    // Keys the host pressed for the coming frame; both GetKeyDown and GetKeyUp see them during that frame.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static void Press(KeyCode key) { keys.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
    }
}
