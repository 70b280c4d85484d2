using System;

namespace DraneTro.Async {
    /// <summary>
    /// Atom.RunReaction: runs its body now and again whenever an atom the body read last time
    /// changes, until disposed. The re-run happens synchronously, when the change that made it
    /// due (the outermost Set) ends.
    /// </summary>
    internal sealed class Reaction : AtomObserver, IDisposable {

        public Reaction(Action body) {
            m_body = body;
        }

        public void Run() {
            if(m_disposed) {
                return;
            }

            try {
                Track(m_body);
            } finally {
                // The body may dispose its own reaction (a view dropping its model in Render).
                if(m_disposed) {
                    ReleaseSources();
                }
            }
        }

        public override void Invalidate() {
            if(m_disposed || m_due) {
                return;
            }

            m_due = true;
            Schedule(this);
        }

        public void RunDue() {
            m_due = false;
            Run();
        }

        public void Dispose() {
            m_disposed = true;
            ReleaseSources();
        }

        private readonly Action m_body;
        private bool m_disposed;
        private bool m_due;
    }
}
