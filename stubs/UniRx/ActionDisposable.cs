// Stand-in part of UniRx: a disposable that runs its action once.
using System;

namespace UniRx
{
    class ActionDisposable : IDisposable
    {
        Action m_dispose;

        public ActionDisposable(Action dispose)
        {
            m_dispose = dispose;
        }

        public void Dispose()
        {
            var dispose = m_dispose;
            m_dispose = null;
            if (dispose != null) dispose();
        }
    }
}
