/*
 * Gates cancellation of a scene load behind an allow/deny switch and reports each change through
 * optional callbacks. Cancellation starts out denied, and SetCancelled returns false while it
 * stays denied. Once allowed, the first call sets isCancellationRequested and invokes
 * cancelRequested, and that call and every later one return true.
 */
using System;

namespace Assets.game
{
    public class SceneLoadToken
    {
        private readonly Action m_cancelRequested;
        private readonly Action m_cancelAllow;
        private readonly Action m_cancelDeny;

        public bool isCancellationRequested { get; private set; }
        private bool m_isCancellationAllowed = false;

        public SceneLoadToken(Action cancelRequested, Action cancelAllow, Action cancelDeny)
        {
            m_cancelRequested = cancelRequested;
            m_cancelAllow = cancelAllow;
            m_cancelDeny = cancelDeny;
        }

        public bool SetCancelled()
        {
            if (!m_isCancellationAllowed)
            {
                return false;
            }

            if (isCancellationRequested)
            {
                return true;
            }

            isCancellationRequested = true;
            m_cancelRequested?.Invoke();

            return true;
        }

        /// <summary>
        /// Allow and deny fire their callbacks only when the state actually changes. Neither clears
        /// a request already made, so isCancellationRequested stays true once set.
        /// </summary>
        public void AllowCancellation()
        {
            if (m_isCancellationAllowed)
            {
                return;
            }

            m_isCancellationAllowed = true;
            m_cancelAllow?.Invoke();
        }

        public void DenyCancellation()
        {
            if (!m_isCancellationAllowed)
            {
                return;
            }

            m_isCancellationAllowed = false;
            m_cancelDeny?.Invoke();
        }
    }
}
