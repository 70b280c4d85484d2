// Stand-in for UniRx's CompositeDisposable: a group of disposables ended together. Once disposed,
// anything added to it is disposed at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UniRx
{
    public class CompositeDisposable : ICollection<IDisposable>, IDisposable
    {
        readonly List<IDisposable> m_items = new List<IDisposable>();
        bool m_disposed;

        public bool IsDisposed { get { return m_disposed; } }

        public int Count { get { return m_items.Count; } }

        public bool IsReadOnly { get { return false; } }

        public void Add(IDisposable item)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (m_disposed)
            {
                item.Dispose();
                return;
            }
            m_items.Add(item);
        }

        public bool Remove(IDisposable item)
        {
            if (!m_items.Remove(item)) return false;
            item.Dispose();
            return true;
        }

        public void Clear()
        {
            var items = m_items.ToArray();
            m_items.Clear();
            foreach (var item in items) item.Dispose();
        }

        public void Dispose()
        {
            if (m_disposed) return;
            m_disposed = true;
            Clear();
        }

        public bool Contains(IDisposable item)
        {
            return m_items.Contains(item);
        }

        public void CopyTo(IDisposable[] array, int arrayIndex)
        {
            m_items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<IDisposable> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
