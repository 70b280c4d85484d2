// Stand-in for UniRx's AddTo: ties a disposable to a container, or to a GameObject so that it is
// disposed when the object is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, ICollection<IDisposable> container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
        {
            if (gameObject == null)
            {
                disposable.Dispose();
                return disposable;
            }
            var trigger = gameObject.GetComponent<DisposeOnDestroy>();
            if (trigger == null) trigger = gameObject.AddComponent<DisposeOnDestroy>();
            trigger.Add(disposable);
            return disposable;
        }
    }
}
