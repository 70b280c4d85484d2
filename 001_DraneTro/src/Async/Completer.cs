using System;

namespace DraneTro.Async {
    /// <summary>
    /// The writing side of a future. It completes once: a second Complete or CompleteException
    /// throws InvalidOperationException, since it means two paths both think they finish the work.
    /// </summary>
    public class Completer {

        public Future future {
            get { return m_future; }
        }

        public void Complete() {
            if(!m_future.TrySucceed()) {
                throw AlreadyCompleted();
            }
        }

        public void CompleteException(Exception error) {
            if(!m_future.TryFail(error)) {
                throw AlreadyCompleted();
            }
        }

        internal static Exception AlreadyCompleted() {
            return new InvalidOperationException("The completer has already completed its future");
        }

        private readonly Future m_future = new Future();
    }
}
