using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Pools;
using UnityEngine;

namespace DraneTro.Arch.View.Mappers
{
    /// <summary>
    /// Keeps one view per item key under a parent, taking views from and returning them to the
    /// GameObjectPool.
    /// </summary>
    public class PooledKeyedViewMapper
    {
        private readonly Func<IHasKey, IView<IHasKey>> m_prefabFor;
        private readonly Func<Transform> m_parentFor;
        private readonly bool m_worldPositionStays;
        private Dictionary<Key, IView<IHasKey>> m_views = new Dictionary<Key, IView<IHasKey>>();

        public PooledKeyedViewMapper(Func<IHasKey, IView<IHasKey>> prefabFor, Transform parent, bool worldPositionStays)
            : this(prefabFor, () => parent, worldPositionStays)
        {
        }

        /// <param name="parentFor">Called once for each item of every Render, in item order.</param>
        public PooledKeyedViewMapper(Func<IHasKey, IView<IHasKey>> prefabFor, Func<Transform> parentFor, bool worldPositionStays)
        {
            m_prefabFor = prefabFor;
            m_parentFor = parentFor;
            m_worldPositionStays = worldPositionStays;
        }

        /// <summary>
        /// An item whose key had a view in the last Render keeps that view and gets the item as its
        /// model; a new key gets a view instantiated from the prefab chosen for it (none when the
        /// prefab is null) and shown; views of keys no longer present are reset and pooled before
        /// that, so new keys reuse them. Views are ordered as the items, and onItem runs for each
        /// after its model is set.
        /// </summary>
        public void Render(IEnumerable<IHasKey> items, Action<IView<IHasKey>, IHasKey> onItem)
        {
            var list = items.ToArray();

            // Views of dropped keys go back to the pool first, so new keys can reuse them.
            var keys = new HashSet<Key>(list.Select(o => o.key));
            var dropped = m_views.Where(o => !keys.Contains(o.Key)).ToArray();
            foreach (var pair in dropped)
                m_views.Remove(pair.Key);
            Release(dropped.Select(o => o.Value));

            var views = new Dictionary<Key, IView<IHasKey>>();
            var index = 0;

            foreach (var item in list)
            {
                var parent = m_parentFor();

                // A repeated key would need two views under one key; only its first item is shown.
                if (views.ContainsKey(item.key))
                    continue;

                IView<IHasKey> view;
                var created = false;
                if (m_views.TryGetValue(item.key, out view))
                {
                    m_views.Remove(item.key);
                    if (view.rectTransform.parent != parent)
                        view.rectTransform.SetParent(parent, m_worldPositionStays);
                }
                else
                {
                    var prefab = m_prefabFor(item);
                    if (prefab == null)
                        continue;

                    var go = GameObjectPool.Instantiate(prefab.rectTransform.gameObject, parent, m_worldPositionStays);
                    view = go.GetComponent<IView<IHasKey>>();
                    created = true;
                }

                views.Add(item.key, view);
                view.rectTransform.SetAsLastSibling();

                ViewContext.ChildIndex = index++;
                view.model = item;
                if (created)
                    view.Show();

                if (onItem != null)
                    onItem(view, item);
            }

            m_views = views;
        }

        /// <summary>
        /// Resets and pools every view.
        /// </summary>
        public void Clear()
        {
            Release(m_views.Values);
            m_views = new Dictionary<Key, IView<IHasKey>>();
        }

        private void Release(IEnumerable<IView<IHasKey>> views)
        {
            foreach (var view in views)
            {
                // Views destroyed with their parent have nothing left to pool.
                if ((view as UnityEngine.Object) == null)
                    continue;

                view.ResetModel();
                GameObjectPool.Recycle(view.rectTransform.gameObject, m_worldPositionStays);
            }
        }
    }
}
