// Stand-in for UniRx's Subscribe(Action<T>) extension on IObservable<T>.
using System;

namespace UniRx
{
    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext));
        }

        class ActionObserver<T> : IObserver<T>
        {
            readonly Action<T> m_onNext;

            public ActionObserver(Action<T> onNext)
            {
                m_onNext = onNext;
            }

            public void OnNext(T value)
            {
                m_onNext(value);
            }

            public void OnError(Exception error)
            {
                throw error;
            }

            public void OnCompleted()
            {
            }
        }
    }
}
