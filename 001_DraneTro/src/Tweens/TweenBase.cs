using System;

namespace DraneTro.Tweens
{
    /// <summary>
    /// One animation, built by the Tween factories and advanced by the frame clock once started
    /// on a game object. It ends either by running to its end, by Complete (which jumps to the end
    /// state) or by Cancel (which stops it where it is).
    /// </summary>
    public abstract class TweenBase
    {
        private enum State { Idle, Running, Finished, Cancelled }

        private State m_state = State.Idle;

        /// <summary>
        /// Called when the tween reaches its end, by running or by Complete; not on Cancel.
        /// </summary>
        public Action externComplete { get; set; }

        /// <summary>
        /// One-shot completion hook for the futures of StartTweenAsFuture.
        /// </summary>
        internal Action finished;

        internal bool isRunning
        {
            get { return m_state == State.Running; }
        }

        internal bool isFinished
        {
            get { return m_state == State.Finished; }
        }

        /// <summary>
        /// Stops the tween where it is; nothing more is called. Does nothing once it has ended.
        /// </summary>
        public void Cancel()
        {
            if (m_state != State.Running) return;
            m_state = State.Cancelled;
            OnCancel();
        }

        /// <summary>
        /// Jumps to the end state and reports completion, also for a tween not started yet. Does
        /// nothing on a finished or cancelled tween.
        /// </summary>
        public void Complete()
        {
            if (m_state == State.Finished || m_state == State.Cancelled) return;
            if (m_state == State.Idle) OnStart();
            OnComplete();
            Finish();
        }

        /// <summary>
        /// Starts (or restarts) from the beginning.
        /// </summary>
        internal void Start()
        {
            m_state = State.Running;
            OnStart();
        }

        /// <summary>
        /// Advances by deltaTime, which is left holding the time not used when the tween ends.
        /// Returns false while the tween still runs.
        /// </summary>
        internal bool Update(ref float deltaTime)
        {
            if (m_state != State.Running) return true;
            if (OnUpdate(ref deltaTime)) Finish();
            return m_state != State.Running;
        }

        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// Returns true when the end is reached, leaving the unused time in deltaTime.
        /// </summary>
        protected abstract bool OnUpdate(ref float deltaTime);

        protected abstract void OnComplete();

        protected virtual void OnCancel()
        {
        }

        private void Finish()
        {
            m_state = State.Finished;
            if (externComplete != null) externComplete();

            var callback = finished;
            finished = null;
            if (callback != null) callback();
        }
    }
}
