using System;

namespace DraneTro.Async {
    /// <summary>
    /// A future with a value. Steps taking no value (Then(Action), Then(Action&lt;T&gt;),
    /// WhenComplete) pass the value through; steps returning a value or a future replace it.
    /// Then(Func&lt;Future&gt;) is declared here again, because a lambda that fits a form declared
    /// here would otherwise hide the base form from overload resolution.
    /// </summary>
    public class Future<T> : Future {

        /// <summary>
        /// The value once succeeded; default(T) before that or after a failure.
        /// </summary>
        public T value {
            get { return m_value; }
        }

        internal Future() {
        }

        public new Future<T> Then(Action action) {
            return Continue(new Future<T>(), () => {
                if(!isFailed) {
                    action();
                }

                return this;
            });
        }

        public new Future Then(Func<Future> next) {
            return base.Then(next);
        }

        public Future<T> Then(Action<T> action) {
            return Continue(new Future<T>(), () => {
                if(!isFailed) {
                    action(m_value);
                }

                return this;
            });
        }

        public Future Then(Func<T, Future> next) {
            return Continue(new Future(), () => isFailed ? this : next(m_value));
        }

        public Future<TR> Then<TR>(Func<T, Future<TR>> next) {
            return Continue(new Future<TR>(), () => isFailed ? (Future)this : next(m_value));
        }

        public Future<TR> Then<TR>(Func<T, TR> next) {
            return Continue(new Future<TR>(), () => isFailed ? (Future)this : Value(next(m_value)));
        }

        /// <summary>
        /// Turns a failure of type TEx into the handler's value (or its throw); other failures
        /// pass through.
        /// </summary>
        public Future<T> Catch<TEx>(Func<TEx, T> handler) where TEx : Exception {
            return Continue(new Future<T>(), () => {
                var ex = error as TEx;
                if(!isFailed || ex == null) {
                    return this;
                }

                return Value(handler(ex));
            });
        }

        public new Future<T> WhenComplete(Action action) {
            return Continue(new Future<T>(), () => {
                action();
                return this;
            });
        }

        public new Future<T> WhenComplete(Func<Future> action) {
            return Continue(new Future<T>(), () => action().Then(() => this));
        }

        /// <summary>
        /// If this future has not ended within the given seconds of frame time, the result takes
        /// the outcome of the future onTimeout returns; this future's later outcome is ignored.
        /// </summary>
        public Future<T> Timeout(int seconds, Func<Future<T>> onTimeout) {
            var result = new Future<T>();
            var timedOut = false;
            var timer = Timer.Delayed(seconds, () => {
                timedOut = true;
                var fallback = Run(onTimeout);
                fallback.Subscribe(() => result.TakeOutcome(fallback));
            });

            Subscribe(() => {
                if(timedOut) {
                    return;
                }

                timer.Dispose();
                result.TakeOutcome(this);
            });
            return result;
        }

        internal override void TakeOutcome(Future source) {
            if(!source.isFailed) {
                var typed = source as Future<T>;
                TrySucceed(typed != null ? typed.m_value : default(T));
                return;
            }

            TryFail(source.error);
        }

        internal bool TrySucceed(T value) {
            if(isDone) {
                return false;
            }

            m_value = value;
            return TrySucceed();
        }

        private T m_value;
    }
}
