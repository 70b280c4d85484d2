// Stand-in for Unity's coroutine scheduler and yield instructions (WaitForSeconds, WaitUntil, nested coroutines...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    /// <summary>A running routine: a stack of enumerators (nested ones on top) and what it waits for.</summary>
    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        /// <summary>The value last yielded and the frame it was yielded in.</summary>
        internal object m_waitOn;
        internal int m_frame;
        internal float m_until;

        internal Coroutine() { }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }

    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>Waits while keepWaiting is true; it is an enumerator run like a nested coroutine.</summary>
    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting { get { return !m_predicate(); } }
    }

    /// <summary>Unscaled wait; the deadline is taken when the wait begins, so one instance can be yielded again.</summary>
    public partial class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_seconds;
        private float m_deadline = -1f;

        public WaitForSecondsRealtime(float time) { m_seconds = time; }

        public override bool keepWaiting
        {
            get
            {
                if (m_deadline < 0f) m_deadline = Time.realtimeSinceStartup + m_seconds;
                if (Time.realtimeSinceStartup < m_deadline) return true;
                m_deadline = -1f;
                return false;
            }
        }
    }

    internal static class Coroutines
    {
        /// <summary>The points of a frame where waiting coroutines are resumed.</summary>
        internal enum Phase { FixedUpdate, AfterUpdate, EndOfFrame }

        private static readonly List<Coroutine> s_all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.m_destroyed || owner.gameObject == null || !owner.gameObject.IsLive)
            {
                Debug.LogError("Cannot start a coroutine: '" + (owner.gameObject != null ? owner.gameObject.name : "") + "' is not active.");
                return null;
            }
            var co = new Coroutine { m_owner = owner };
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
                if (co.m_stack.Count == 0 || co.m_owner.m_destroyed)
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
                if (y is WaitForSeconds) co.m_until = Time.s_time + ((WaitForSeconds)y).m_seconds;
                else if (y is Coroutine && ((Coroutine)y).m_done) continue;
                else if (y is AsyncOperation && ((AsyncOperation)y).isDone) continue;
                else if (y is IEnumerator)
                {
                    co.m_stack.Push((IEnumerator)y);
                    continue;
                }
                return;
            }
        }

        private static bool Ready(Coroutine co, Phase phase)
        {
            var y = co.m_waitOn;
            if (y is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (y is WaitForFixedUpdate) return phase == Phase.FixedUpdate;
            if (phase != Phase.AfterUpdate) return false;
            if (y is Coroutine) return ((Coroutine)y).m_done;
            if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
            if (Time.frameCount == co.m_frame) return false;
            return !(y is WaitForSeconds) || Time.s_time >= co.m_until;
        }

        /// <summary>Resumes the coroutines waiting for this point of the frame.</summary>
        internal static void Resume(Phase phase)
        {
            foreach (var co in s_all.ToArray())
                if (!co.m_done && Ready(co, phase)) Step(co);
            s_all.RemoveAll(c => c.m_done);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in s_all)
                if (co.m_owner == (object)owner) co.m_done = true;
        }

        internal static void Reset()
        {
            foreach (var co in s_all) co.m_done = true;
            s_all.Clear();
        }
    }

    /// <summary>Something that finishes on a later frame: the host polls it once a frame until it is done.</summary>
    public partial class AsyncOperation : YieldInstruction
    {
        private static readonly List<AsyncOperation> s_pending = new List<AsyncOperation>();

        private Action<AsyncOperation> m_completed;
        private Func<bool> m_poll;

        public bool isDone { get; private set; }

        /// <summary>
        /// Only 0 or 1 in this stub; Unity's progress rises gradually while the operation runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

        /// <summary>A handler added after completion is called at once.</summary>
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone) value(this);
                else m_completed += value;
            }
            remove { m_completed -= value; }
        }

        /// <summary>The operation is done on the first frame that poll returns true.</summary>
        internal static void Track(AsyncOperation op, Func<bool> poll)
        {
            op.m_poll = poll;
            lock (s_pending) s_pending.Add(op);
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
                op.isDone = true;
                var handler = op.m_completed;
                op.m_completed = null;
                try
                {
                    if (handler != null) handler(op);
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
