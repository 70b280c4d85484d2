/*
 * Wraps a Future<T> that only this completer ends, with a value or an error; a second ending of
 * either kind throws.
 */
using System;

namespace DraneTro.Async {
    /// <summary>
    /// The writing side of a Future&lt;T&gt;; completes once, like Completer.
    /// </summary>
    public class Completer<T> {

        public Future<T> future {
            get { return m_future; }
        }

        public void Complete(T value) {
            // TrySucceed stores the value only while the future is pending, so a late call keeps
            // the first outcome.
            if(!m_future.TrySucceed(value)) {
                throw Completer.AlreadyCompleted();
            }
        }

        public void CompleteException(Exception error) {
            if(!m_future.TryFail(error)) {
                throw Completer.AlreadyCompleted();
            }
        }

        private readonly Future<T> m_future = new Future<T>();
    }
}
