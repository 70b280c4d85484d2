// Stand-in for UniRx's CompositeDisposable: a group of disposables ended together. Once disposed,
// anything added to it is disposed at once.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public class CompositeDisposable : IDisposable
    {
        readonly List<IDisposable> m_items = new List<IDisposable>();
        bool m_disposed;

        public void Add(IDisposable item)
        {
            if (m_disposed) item.Dispose();
            else m_items.Add(item);
        }

        public void Dispose()
        {
            if (m_disposed) return;
            m_disposed = true;
            foreach (var item in m_items) item.Dispose();
            m_items.Clear();
        }
    }
}
