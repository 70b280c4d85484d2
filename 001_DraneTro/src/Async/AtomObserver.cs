using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace DraneTro.Async {
    /// <summary>
    /// Something that reads atoms and must hear when they change: a computed atom or a reaction.
    /// Also holds the change batch: reactions made due by a change are queued and run, in order,
    /// when the outermost change ends, synchronously in the call that made the change.
    /// </summary>
    internal abstract class AtomObserver {

        public static AtomObserver current {
            get { return s_current; }
        }

        /// <summary>
        /// One of the atoms this observer read may have changed.
        /// </summary>
        public abstract void Invalidate();

        public void Read(AtomSignal source) {
            if(m_reading != null && m_readingSet.Add(source)) {
                m_reading.Add(source);
            }
        }

        /// <summary>
        /// Runs the body as this observer; afterwards it depends on exactly the atoms the body
        /// read (new ones are added before old ones are dropped, so an atom read both times
        /// stays active).
        /// </summary>
        protected void Track(Action body) {
            var reading = Collect(body, out var error, out var readingSet);
            foreach(var source in reading) {
                if(!m_sourceSet.Contains(source)) {
                    source.Add(this);
                }
            }

            var old = m_sources;
            m_sources = reading;
            m_sourceSet = readingSet;
            foreach(var source in old) {
                if(!readingSet.Contains(source)) {
                    source.Remove(this);
                }
            }

            if(error != null) {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Runs the body as this observer and returns the atoms it read, without depending on them.
        /// </summary>
        protected List<AtomSignal> Collect(Action body, out Exception error) {
            return Collect(body, out error, out _);
        }

        private List<AtomSignal> Collect(Action body, out Exception error, out HashSet<AtomSignal> readingSet) {
            var previous = s_current;
            var previousReading = m_reading;
            var previousReadingSet = m_readingSet;
            var reading = new List<AtomSignal>();
            readingSet = new HashSet<AtomSignal>();
            m_reading = reading;
            m_readingSet = readingSet;
            s_current = this;
            error = null;
            try {
                body();
            } catch(Exception e) {
                error = e;
            } finally {
                s_current = previous;
                m_reading = previousReading;
                m_readingSet = previousReadingSet;
            }

            return reading;
        }

        protected void ReleaseSources() {
            var old = m_sources;
            m_sources = new List<AtomSignal>();
            m_sourceSet = new HashSet<AtomSignal>();
            foreach(var source in old) {
                source.Remove(this);
            }
        }

        public static void BeginBatch() {
            ++s_batchDepth;
        }

        public static void EndBatch() {
            if(--s_batchDepth > 0 || s_flushing) {
                return;
            }

            // Reactions queued while the queue drains (a reaction writing an atom) run in the
            // same drain; a throw is rethrown after the queue is empty.
            s_flushing = true;
            Exception first = null;
            try {
                while(s_due.Count > 0) {
                    try {
                        s_due.Dequeue().RunDue();
                    } catch(Exception e) {
                        if(first == null) {
                            first = e;
                        }
                    }
                }
            } finally {
                s_flushing = false;
            }

            if(first != null) {
                ExceptionDispatchInfo.Capture(first).Throw();
            }
        }

        public static void Schedule(Reaction reaction) {
            s_due.Enqueue(reaction);
        }

        // The lists keep the order atoms were read in (activation and ForceUpdate follow it);
        // the sets beside them answer Contains.
        private List<AtomSignal> m_sources = new List<AtomSignal>();
        private HashSet<AtomSignal> m_sourceSet = new HashSet<AtomSignal>();
        private List<AtomSignal> m_reading;
        private HashSet<AtomSignal> m_readingSet;

        private static AtomObserver s_current;
        private static int s_batchDepth;
        private static bool s_flushing;
        private static readonly Queue<Reaction> s_due = new Queue<Reaction>();
    }
}
