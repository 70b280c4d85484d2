using System;
using System.Collections.Generic;
using DraneTro.Unity;
using OEPFramework;
using UnityEngine;

namespace DraneTro.Async {
    /// <summary>
    /// The outcome of work that ends later: it succeeds or fails once. Steps chained with Then,
    /// Catch and WhenComplete run from the engine loop (Loops.UPDATE, which GameLoop executes
    /// each frame), in the order they were attached, after the code that ended the future or
    /// attached the step has returned; a step attached to an ended future runs on the next
    /// frame, so Future.Value().Then(a).Then(b) runs a on the next frame and b on a later one.
    /// A throw inside a step fails the future that step returns.
    /// </summary>
    public class Future {

        /// <summary>
        /// Raised for a failure nobody handles: a future that failed with no step attached to it
        /// and still has none at the end of that frame (Engine.lateUpdate). A failure that flows
        /// into a chained step is reported, if at all, by the last future of the chain. Without a
        /// handler the error goes to Debug.LogException.
        /// </summary>
        public static event Action<Exception> UnobservedError;

        public bool isDone {
            get { return m_state != State.Pending; }
        }

        public bool isFailed {
            get { return m_state == State.Failed; }
        }

        public Exception error {
            get { return m_error; }
        }

        internal Future() {
        }

        public static Future Value() {
            var future = new Future();
            future.TrySucceed();
            return future;
        }

        public static Future<T> Value<T>(T value) {
            var future = new Future<T>();
            future.TrySucceed(value);
            return future;
        }

        public static Future Error(Exception error) {
            var future = new Future();
            future.TryFail(error);
            return future;
        }

        public static Future<T> Error<T>(Exception error) {
            var future = new Future<T>();
            future.TryFail(error);
            return future;
        }

        /// <summary>
        /// Runs the body now; a throw becomes the returned future's failure.
        /// </summary>
        public static Future Run(Action body) {
            try {
                body();
                return Value();
            } catch(Exception e) {
                return Error(e);
            }
        }

        /// <summary>
        /// Runs the body now and returns the future it returns (flattened).
        /// </summary>
        public static Future Run(Func<Future> body) {
            try {
                return body();
            } catch(Exception e) {
                return Error(e);
            }
        }

        public static Future<T> Run<T>(Func<Future<T>> body) {
            try {
                return body();
            } catch(Exception e) {
                return Error<T>(e);
            }
        }

        public static Future<T> Run<T>(Func<T> body) {
            try {
                return Value(body());
            } catch(Exception e) {
                return Error<T>(e);
            }
        }

        /// <summary>
        /// Wraps synchronous work as a finished future (no flattening).
        /// </summary>
        public static Future Sync(Action body) {
            return Run(body);
        }

        public static Future<T> Sync<T>(Func<T> body) {
            return Run(body);
        }

        /// <summary>
        /// Succeeds after the given seconds of frame time (Time.time, checked on Engine.update).
        /// </summary>
        public static Future Delayed(float seconds) {
            var completer = new Completer();
            Timer.Delayed(seconds, completer.Complete);
            return completer.future;
        }

        /// <summary>
        /// A future that never ends, so nothing chained after it runs.
        /// </summary>
        public static Future Infitite() {
            return new Future();
        }

        /// <summary>
        /// Succeeds when every future has succeeded; fails with the first failure.
        /// </summary>
        public static Future All(params Future[] futures) {
            var result = new Future();
            var left = futures.Length;
            if(left == 0) {
                result.TrySucceed();
            }

            foreach(var future in futures) {
                var current = future;
                current.Subscribe(() => {
                    if(current.isFailed) {
                        result.TryFail(current.m_error);
                    } else if(--left == 0) {
                        result.TrySucceed();
                    }
                });
            }

            return result;
        }

        /// <summary>
        /// Runs the body for each item in turn, the next one after the previous future has
        /// succeeded; stops at the first failure.
        /// </summary>
        public static Future ForEach<T>(IEnumerable<T> items, Func<T, Future> body) {
            var result = new Future();
            var enumerator = items.GetEnumerator();
            Action next = null;
            next = () => {
                Future step;
                try {
                    if(!enumerator.MoveNext()) {
                        result.TrySucceed();
                        return;
                    }

                    step = body(enumerator.Current);
                } catch(Exception e) {
                    result.TryFail(e);
                    return;
                }

                step.Subscribe(() => {
                    if(step.isFailed) {
                        result.TryFail(step.m_error);
                    } else {
                        next();
                    }
                });
            };
            next();
            return result;
        }

        /// <summary>
        /// Calls the body now and then once per frame while it returns true; succeeds when it
        /// returns false, fails if it throws.
        /// </summary>
        public static Future DoWhile(Func<bool> body) {
            var result = new Future();
            Timer timer = null;
            Action step = () => {
                if(result.isDone) {
                    return;
                }

                try {
                    if(body()) {
                        return;
                    }

                    result.TrySucceed();
                } catch(Exception e) {
                    result.TryFail(e);
                }

                if(timer != null) {
                    timer.Dispose();
                }
            };

            step();
            if(!result.isDone) {
                timer = Timer.RunPeriodic(0f, step);
            }

            return result;
        }

        /// <summary>
        /// Runs the action after this future succeeds; a failure skips it.
        /// </summary>
        public Future Then(Action action) {
            return Continue(new Future(), () => {
                if(isFailed) {
                    return this;
                }

                action();
                return Value();
            });
        }

        public Future Then(Func<Future> next) {
            return Continue(new Future(), () => isFailed ? this : next());
        }

        public Future<T> Then<T>(Func<Future<T>> next) {
            return Continue(new Future<T>(), () => isFailed ? this : next());
        }

        /// <summary>
        /// Handles any failure; the returned future succeeds unless the handler throws.
        /// </summary>
        public Future Catch(Action<Exception> handler) {
            return Continue(new Future(), () => {
                if(!isFailed) {
                    return this;
                }

                handler(m_error);
                return Value();
            });
        }

        /// <summary>
        /// Handles only failures of type TEx; other failures pass through.
        /// </summary>
        public Future Catch<TEx>(Action<TEx> handler) where TEx : Exception {
            return Continue(new Future(), () => {
                var ex = m_error as TEx;
                if(!isFailed || ex == null) {
                    return this;
                }

                handler(ex);
                return Value();
            });
        }

        /// <summary>
        /// Swallows failures of type TEx.
        /// </summary>
        public Future Catch<TEx>() where TEx : Exception {
            return Catch<TEx>(ex => { });
        }

        /// <summary>
        /// A finally: runs the action on success and on failure; the returned future keeps this
        /// future's outcome, unless the action throws.
        /// </summary>
        public Future WhenComplete(Action action) {
            return Continue(new Future(), () => {
                action();
                return this;
            });
        }

        /// <summary>
        /// A finally that waits: runs the action on both paths and waits for the future it
        /// returns; the result keeps this future's outcome unless that future fails.
        /// </summary>
        public Future WhenComplete(Func<Future> action) {
            return Continue(new Future(), () => action().Then(() => this));
        }

        /// <summary>
        /// When this future ends, runs the step and gives the result the outcome of the future
        /// the step returns (or the step's throw).
        /// </summary>
        internal TResult Continue<TResult>(TResult result, Func<Future> step) where TResult : Future {
            Subscribe(() => {
                Future next;
                try {
                    next = step();
                } catch(Exception e) {
                    result.TryFail(e);
                    return;
                }

                next.Subscribe(() => result.TakeOutcome(next));
            });
            return result;
        }

        /// <summary>
        /// When this future ends (now, if it has ended), posts the callback to the engine loop;
        /// marks it observed.
        /// </summary>
        internal void Subscribe(Action callback) {
            m_observed = true;
            if(isDone) {
                EngineLoopManager.Post(Loops.UPDATE, callback);
                return;
            }

            if(m_callbacks == null) {
                m_callbacks = new List<Action>();
            }

            m_callbacks.Add(callback);
        }

        internal virtual void TakeOutcome(Future source) {
            if(source.isFailed) {
                TryFail(source.m_error);
            } else {
                TrySucceed();
            }
        }

        internal bool TrySucceed() {
            return Finish(State.Succeeded, null);
        }

        internal bool TryFail(Exception error) {
            return Finish(State.Failed, error);
        }

        private bool Finish(State state, Exception error) {
            if(isDone) {
                return false;
            }

            m_state = state;
            m_error = error;
            var callbacks = m_callbacks;
            m_callbacks = null;
            if(state == State.Failed && !m_observed) {
                WatchUnobserved(this);
            }

            if(callbacks != null) {
                foreach(var callback in callbacks) {
                    EngineLoopManager.Post(Loops.UPDATE, callback);
                }
            }

            return true;
        }

        private static void WatchUnobserved(Future future) {
            // Reading the signal each time also makes sure the Engine host exists to emit it.
            var lateUpdate = Engine.lateUpdate;
            s_unobserved.Add(future);
            if(s_unobserved.Count == 1) {
                lateUpdate.ConnectOnce(ReportUnobserved);
            }
        }

        private static void ReportUnobserved(object[] args) {
            var failed = s_unobserved.ToArray();
            s_unobserved.Clear();
            foreach(var future in failed) {
                if(future.m_observed) {
                    continue;
                }

                var handler = UnobservedError;
                try {
                    if(handler != null) {
                        handler(future.m_error);
                    } else {
                        Debug.LogException(future.m_error);
                    }
                } catch(Exception e) {
                    Debug.LogException(e);
                }
            }
        }

        private enum State {
            Pending,
            Succeeded,
            Failed
        }

        private State m_state;
        private Exception m_error;
        private bool m_observed;
        private List<Action> m_callbacks;

        private static readonly List<Future> s_unobserved = new List<Future>();
    }
}
