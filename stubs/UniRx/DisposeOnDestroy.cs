// Stand-in part of UniRx's AddTo(GameObject): a component that disposes what was added to it when
// its GameObject is destroyed.
using System;
using UnityEngine;

namespace UniRx
{
    public class DisposeOnDestroy : MonoBehaviour
    {
        readonly CompositeDisposable m_disposables = new CompositeDisposable();

        public void Add(IDisposable disposable)
        {
            m_disposables.Add(disposable);
        }

        void OnDestroy()
        {
            m_disposables.Dispose();
        }
    }
}
