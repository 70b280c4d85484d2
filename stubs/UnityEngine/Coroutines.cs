// Stand-in for Unity's coroutine scheduler and yield instructions (WaitForSeconds, WaitUntil, nested coroutines...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_method;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal int m_kind;
        internal float m_until;
        internal int m_frame;
        internal object m_waitOn;

        internal Coroutine() { }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }

    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>Waits while keepWaiting is true; it is an enumerator run like a nested coroutine.</summary>
    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting { get { return !m_predicate(); } }
    }

    public sealed partial class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting { get { return m_predicate(); } }
    }

    /// <summary>Unscaled wait; the deadline is taken when the wait begins, so one instance can be yielded again.</summary>
    public partial class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float m_waitUntil = -1f;

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (m_waitUntil < 0f) m_waitUntil = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_waitUntil) return true;
                m_waitUntil = -1f;
                return false;
            }
        }
    }

    internal static class Coroutines
    {
        internal const int NextFrame = 0, Seconds = 1, EndOfFrame = 2, FixedUpdate = 3, OtherCoroutine = 4, Async = 5;

        private static readonly List<Coroutine> s_all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (owner != null && (owner.m_destroyed || owner.gameObject == null || !owner.gameObject.IsLive))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner.gameObject != null ? owner.gameObject.name : "") + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = owner, m_routine = routine, m_method = method };
            co.m_stack.Push(routine);
            s_all.Add(co);
            Step(co);
            return co;
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        private static void Step(Coroutine co)
        {
            while (!co.m_done)
            {
                if (co.m_stack.Count == 0 || (co.m_owner != null && co.m_owner.m_destroyed))
                {
                    co.m_done = true;
                    return;
                }
                var top = co.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    co.m_done = true;
                    Debug.LogException(e);
                    return;
                }
                if (co.m_done) return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    continue;
                }
                var y = top.Current;
                co.m_frame = Time.frameCount;
                co.m_waitOn = y;
                if (y is WaitForSeconds)
                {
                    co.m_kind = Seconds;
                    co.m_until = Time.s_time + ((WaitForSeconds)y).m_Seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    co.m_kind = EndOfFrame;
                    return;
                }
                if (y is WaitForFixedUpdate)
                {
                    co.m_kind = FixedUpdate;
                    return;
                }
                var other = y as Coroutine;
                if (other != null)
                {
                    if (other.m_done) continue;
                    co.m_kind = OtherCoroutine;
                    return;
                }
                var op = y as AsyncOperation;
                if (op != null)
                {
                    if (op.isDone) continue;
                    co.m_kind = Async;
                    return;
                }
                var nested = y as IEnumerator;
                if (nested != null)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_kind = NextFrame;
                return;
            }
        }

        private static bool Ready(Coroutine co, int phase)
        {
            switch (co.m_kind)
            {
                case NextFrame: return phase == NextFrame && Time.frameCount > co.m_frame;
                case Seconds: return phase == NextFrame && Time.frameCount > co.m_frame && Time.s_time >= co.m_until;
                case OtherCoroutine: return phase == NextFrame && ((Coroutine)co.m_waitOn).m_done;
                case Async: return phase == NextFrame && ((AsyncOperation)co.m_waitOn).isDone;
                default: return co.m_kind == phase;
            }
        }

        /// <summary>Resumes the coroutines waiting for this point of the frame (NextFrame = after Update).</summary>
        internal static void Resume(int phase)
        {
            foreach (var co in s_all.ToArray())
                if (!co.m_done && Ready(co, phase)) Step(co);
            s_all.RemoveAll(c => c.m_done);
        }

        internal static void Stop(MonoBehaviour owner, Coroutine co)
        {
            if (co != null) co.m_done = true;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in s_all)
                if (co.m_owner == owner && co.m_routine == routine) co.m_done = true;
        }

        internal static void Stop(MonoBehaviour owner, string method)
        {
            foreach (var co in s_all)
                if (co.m_owner == owner && co.m_method == method) co.m_done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in s_all)
                if ((object)co.m_owner == owner) co.m_done = true;
        }

        internal static void Reset()
        {
            foreach (var co in s_all) co.m_done = true;
            s_all.Clear();
        }
    }

    public partial class AsyncOperation : YieldInstruction
    {
        private static readonly List<AsyncOperation> s_pending = new List<AsyncOperation>();

        private Action<AsyncOperation> m_completed;
        private bool m_isDone;
        internal float m_progress;
        /// <summary>Polled once a frame by the host; returns true when the operation has finished.</summary>
        internal Func<bool> m_poll;

        public AsyncOperation() { allowSceneActivation = true; }

        public bool isDone { get { return m_isDone; } }

        public float progress { get { return m_isDone ? 1f : m_progress; } }

        public int priority { get; set; }

        public bool allowSceneActivation { get; set; }

        /// <summary>A handler added after completion is called at once, as in Unity.</summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (m_isDone) value(this);
                else m_completed += value;
            }
            remove { m_completed -= value; }
        }

        internal static void Track(AsyncOperation op, Func<bool> poll)
        {
            op.m_poll = poll;
            lock (s_pending) s_pending.Add(op);
        }

        internal void Complete()
        {
            if (m_isDone) return;
            m_isDone = true;
            var handler = m_completed;
            m_completed = null;
            if (handler != null) handler(this);
        }

        internal static void TickAll()
        {
            AsyncOperation[] ops;
            lock (s_pending) ops = s_pending.ToArray();
            foreach (var op in ops)
            {
                bool finished;
                try
                {
                    finished = op.m_poll();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    finished = true;
                }
                if (!finished) continue;
                lock (s_pending) s_pending.Remove(op);
                try
                {
                    op.Complete();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void Reset()
        {
            lock (s_pending) s_pending.Clear();
        }
    }
}
