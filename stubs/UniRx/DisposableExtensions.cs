// Stand-in for UniRx's AddTo: ties a disposable to a CompositeDisposable, or to a GameObject so
// that it is disposed when the object is destroyed.
using System;
using UnityEngine;

namespace UniRx
{
    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
        {
            var trigger = gameObject.GetComponent<DisposeOnDestroy>();
            if (trigger == null) trigger = gameObject.AddComponent<DisposeOnDestroy>();
            trigger.Add(disposable);
            return disposable;
        }
    }
}
