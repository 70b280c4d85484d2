using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Arch.View.Mappers;
using UnityEngine;

namespace DraneTro.Arch.View.Grids
{
    /// <summary>
    /// Lays a collection's items out in rows from the top left: an item that would pass the
    /// view's width starts a new row, and a row is as high as its highest item.
    /// </summary>
    public class GridView : UIView<ICollectionViewModel>
    {
        private PooledKeyedViewMapper m_items;

        /// <summary>
        /// Size the grid takes for the model, worked out from the item prefabs without rendering.
        /// </summary>
        public Vector2 CalcSize(ICollectionViewModel model)
        {
            return Layout(model.items.ToArray(), model.resolver, null);
        }

        protected override void Render()
        {
            base.Render();

            if (m_items == null)
                m_items = new PooledKeyedViewMapper(o => ViewPrefabs.For(model.resolver, o), rectTransform, false);

            var items = model.items.ToArray();
            var places = new Dictionary<Key, Vector2>();
            var size = Layout(items, model.resolver, (item, position) => places[item.key] = position);

            m_items.Render(items, (view, item) => view.rectTransform.anchoredPosition = places[item.key]);

            var sizeDelta = rectTransform.sizeDelta;
            sizeDelta.y = size.y;
            rectTransform.sizeDelta = sizeDelta;
        }

        protected override void WillModelReset()
        {
            base.WillModelReset();
            if (m_items != null)
                m_items.Clear();
        }

        private Vector2 Layout(IHasKey[] items, IViewResolver resolver, Action<IHasKey, Vector2> place)
        {
            var width = rectTransform.rect.width;
            float x = 0, y = 0, rowHeight = 0, right = 0;

            foreach (var item in items)
            {
                var prefab = ViewPrefabs.For(resolver, item);
                if (prefab == null) continue;

                var size = ViewPrefabs.SizeOf(prefab, item);
                if (x > 0 && x + size.x > width)
                {
                    x = 0;
                    y += rowHeight;
                    rowHeight = 0;
                }

                if (place != null)
                    place(item, new Vector2(x, -y));

                right = Math.Max(right, x + size.x);
                rowHeight = Math.Max(rowHeight, size.y);
                x += size.x;
            }

            return new Vector2(right, y + rowHeight);
        }
    }
}
