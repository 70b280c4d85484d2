using System.Collections.Generic;
using System.Linq;
using DraneTro.Arch.View.Mappers;
using UnityEngine;
using UnityEngine.UI;

namespace DraneTro.Arch.View.Lists
{
    /// <summary>
    /// Scrolled list of a collection's items, one after another from the top (or from the left
    /// when the scroll only moves horizontally); the content is sized to hold them all.
    /// </summary>
    public class ScrollListView : UIView<ICollectionViewModel>
    {
        public ScrollRect scroll;
        public RectOffset offset = new RectOffset();

        private PooledKeyedViewMapper m_items;
        private IView<IHasKey> m_renderedView;

        private bool vertical
        {
            get { return scroll.vertical || !scroll.horizontal; }
        }

        protected override void Render()
        {
            base.Render();

            if (m_items == null)
                m_items = new PooledKeyedViewMapper(o => ViewPrefabs.For(model.resolver, o), scroll.content, false);

            var items = model.items.ToArray();
            var resolver = model.resolver;

            // Sizes come from the prefabs, so every item is placed before it is rendered.
            var places = new Dictionary<Key, Vector2>();
            float position = vertical ? offset.top : offset.left;
            foreach (var item in items)
            {
                var prefab = ViewPrefabs.For(resolver, item);
                if (prefab == null) continue;

                var size = ViewPrefabs.SizeOf(prefab, item);
                var length = vertical ? size.y : size.x;
                places[item.key] = new Vector2(position, length);
                position += length;
            }

            m_items.Render(items, (view, item) =>
            {
                m_renderedView = view;
                OnRenderItem(item, places[item.key].x, places[item.key].y);
            });
            m_renderedView = null;

            var content = scroll.content;
            var sizeDelta = content.sizeDelta;
            if (vertical)
                sizeDelta.y = position + offset.bottom;
            else
                sizeDelta.x = position + offset.right;
            content.sizeDelta = sizeDelta;
        }

        /// <summary>
        /// Places the item's view at y (its distance from the start of the content) along the
        /// scroll; size is its length along the scroll.
        /// </summary>
        protected virtual void OnRenderItem(IHasKey itemModel, float y, float size)
        {
            var rect = m_renderedView.rectTransform;
            var position = rect.anchoredPosition;
            if (vertical)
                position.y = -y;
            else
                position.x = y;
            rect.anchoredPosition = position;
        }

        protected override void WillModelReset()
        {
            base.WillModelReset();
            if (m_items != null)
                m_items.Clear();
        }
    }
}
