/*
 * Weekly bonus screen that lays out its item cells in rows that wrap and are centred. A pooled
 * keyed mapper is created with the first model and builds each cell from a prefab chosen by the
 * item model's interface. Render places the cells left to right and starts a new row when a cell
 * would pass the parent's width. Each row is centred using widths read from the prefabs. The grab
 * root and grab button follow canGrab, and the button forwards to onGrab.
 */
using System;
using System.Linq;
using Assets.game.views.weekBonus.items;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Mappers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.weekBonus
{
    public sealed class WeekBonusView : UIAnimatedView<IWeekBonusViewModel>
    {
        [NotNull]
        public RectTransform m_itemViewParent;

        [NotNull]
        public WeekBonusCurrencyItemView m_currencyViewPrefab;

        [NotNull]
        public WeekBonusKnifeItemView m_knifeViewPrefab;

        [NotNull]
        public WeekBonusCharacterItemView m_characterViewPrefab;

        [NotNull]
        public GameObject m_grabRoot;

        [NotNull]
        public GameObject m_lockedRoot;

        public Button m_grabButton;
        public TMPro.TMP_Text m_timeLeft;

        /// <summary>
        /// The mapper is created once and reused for later models, so pooled cells survive a model
        /// change.
        /// </summary>
        private PooledKeyedViewMapper m_itemViews;

        protected override void Awake()
        {
            base.Awake();

            m_grabButton.Click(() => model.onGrab);
        }

        protected override void DidModelSet()
        {
            base.DidModelSet();

            if (m_itemViews == null)
                m_itemViews = new PooledKeyedViewMapper(GetPrefab, m_itemViewParent, false);
        }

        protected override void Render()
        {
            base.Render();

            var canGrab = model.canGrab.value;
            m_grabRoot.SetActive(canGrab);
            m_grabButton.interactable = canGrab;

            var items = model.items.value;
            // This is the row width limit, truncated to int like the cell sizes.
            var maxWidth = (int) m_itemViewParent.sizeDelta.x;
            var count = 0;

            var x = 0;
            var y = 0;
        
            m_itemViews.Render(items, (view, model) =>
            {
                var width = (int) view.rectTransform.sizeDelta.x;
                var height = (int) view.rectTransform.sizeDelta.y;

                // The first cell and a cell that would pass the right edge start a row; a new
                // row's height comes from that cell.
                if (count == 0 || x + width > maxWidth)
                {
                    // The first row starts at y 0. Each later row moves down by the height of the
                    // cell that opens it.
                    if (count > 0)
                        y += height;

                    var rowWidth = 0;
                    // count is the number of cells already placed, so Skip(count) starts at the
                    // current item. rowWidth is a running total, and TakeWhile stops at the first
                    // item that would pass maxWidth. For example, with maxWidth 500 and widths
                    // 200, 200, 200, two items fit and sum is 400.
                    var sum = items.Skip(count).TakeWhile(o => (rowWidth += GetSize(o)) <= maxWidth).Sum(o => GetSize(o));
                    // This centres the row: with sum 400 and maxWidth 500, x starts at 50.
                    x = (maxWidth - sum) / 2;
                }

                var position = new Vector2(x, -y);
                var pivot = view.rectTransform.pivot;
                var size = view.rectTransform.sizeDelta;
                // The position is worked out for the cell's top-left corner and then converted for
                // the cell's pivot.
                view.rectTransform.anchoredPosition = TopLeftCornerPositionToAnchored(position, pivot, size);

                count++;
                x += width;
            });
        }

        private IView<IHasKey> GetPrefab(IHasKey model)
        {
            if (model is IWeekBonusCurrencyItemViewModel)
                return m_currencyViewPrefab;
            if (model is IWeekBonusKnifeItemViewModel)
                return m_knifeViewPrefab;
            if (model is IWeekBonusCharacterItemViewModel)
                return m_characterViewPrefab;

            // Any other item model type throws, so every item must implement one of the three
            // interfaces.
            throw new ArgumentException();
        }

        private static Vector2 TopLeftCornerPositionToAnchored(Vector2 position, Vector2 pivot, Vector2 size)
        {
            // For example, with size (100, 80) and pivot (0.5, 0.5), the anchored point is the
            // corner plus (50, -40), which is the cell's centre.
            return position + new Vector2(size.x * pivot.x, -size.y * (1f - pivot.y));
        }

        private int GetSize(IWeekBonusItemViewModel model)
        {
            IView view;

            if (model is IWeekBonusCurrencyItemViewModel)
                view = m_currencyViewPrefab;
            else if (model is IWeekBonusKnifeItemViewModel)
                view = m_knifeViewPrefab;
            else if (model is IWeekBonusCharacterItemViewModel)
                view = m_characterViewPrefab;
            else
                view = null;

            // Widths come from the prefabs, not the placed cells, so row centring matches Render
            // only while the cells keep their prefab width.
            return (int) view.rectTransform.sizeDelta.x;
        }
    }    
}
