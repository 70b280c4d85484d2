/*
 * Animates a vertical slot-style roller that scrolls a page of recycled item views and stops on
 * the won item. Binding a model builds the page and subscribes to its roll event. OnRoll sets a
 * target, and Update then runs a state machine: Rolling overshoots by a random offset, Back
 * settles on the exact distance, and Delay lights up before reporting the end. During both moving
 * phases Rotate moves views that left the bottom to the end with new models, and inserts the won
 * item at a counted step.
 */
using System;
using System.Linq;
using Assets.utils;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Pools;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.game.views.roulette
{
    public sealed class RouletteRollerView : UIView<IRouletteRollerModel>
    {
        private enum RollState
        {
            None,

            Rolling,
            Back,
            Delay
        }

        /// <summary>
        /// Distances are local units downward; lastPosition holds the distance already applied, so
        /// each frame moves the container only by the difference.
        /// </summary>
        private struct RollData
        {
            public float startTime;
            public float distanceWithOffset;
            public float distanceWithoutOffset;
            public float stopOffset;
            public float lastPosition;
        }

        [Serializable]
        private class SpinEvent : UnityEvent<bool>
        {
        }

        private RouletteRollerItemView[] m_itemViews;

        private float m_itemHeight;

        private Vector2 m_containerCenterPosition;

        private int m_itemsCount;
        private int m_itemsPerPage = 6;

        private RollData m_data;

        private RollState m_rollState = RollState.None;
        
        [Header("Roll")]
        public int m_rollScrolledItemCount = 30;
        public float m_rollDuration = 5.0f;
        public float m_rollBackDuration = 0.2f;
        public float m_rollAfterStopDelay = 0.5f;

        public AnimationCurve m_rollCurve;
        public AnimationCurve m_rollBackCurve;

        [Range(0.0f, 1.0f)] public float m_rollStopOffsetMin;

        [Range(0.0f, 1.0f)] public float m_rollStopOffsetMax;

        public RectTransform m_itemsContainer;
        public RouletteRollerItemView m_itemPrefab;
        public RectTransform m_rollerCenter;

        public UnityEvent m_onItemAdded = new UnityEvent();

        [SerializeField] private UnityEvent m_onReward = new UnityEvent();

        public GameObject m_lights;
        
        [SerializeField] private SpinEvent m_onSpin;


        protected override void DidModelSet()
        {
            base.DidModelSet();
            m_data = new RollData();
            // The counter starts at half a page (6 / 2 = 3) and affects where the won item lands,
            // because Rotate inserts it when the counter reaches m_rollScrolledItemCount.
            m_itemsCount = m_itemsPerPage / 2;

            m_itemHeight = m_itemPrefab.height;
            // Offsets the container so the roller centre sits in its middle: a centre at y 100 in
            // a 600-high container gives -(100 - 300) = 200.
            m_containerCenterPosition =
                Vector2.up * -(m_rollerCenter.anchoredPosition.y - m_itemsContainer.sizeDelta.y * 0.5f);
            m_itemsContainer.anchoredPosition = m_containerCenterPosition;
            CreateItems();

            // Added here and removed in WillModelReset, so the handler lasts only as long as the
            // binding.
            model.roll += OnRoll;
        }

        protected override void WillModelReset()
        {
            base.WillModelReset();
            m_rollState = RollState.None;
            model.roll -= OnRoll;

            DestroyItems();
        }

        private void CreateItems()
        {
            if (m_itemViews == null)
                m_itemViews = new RouletteRollerItemView[m_itemsPerPage];

            for (var i = 0; i < m_itemsPerPage; i++)
            {
                m_itemViews[i] = GameObjectPool.Instantiate(m_itemPrefab.gameObject, m_itemsContainer, false)
                    .GetComponent<RouletteRollerItemView>();
                // Views stack upward by index, one item height apart: 0, h, 2h and so on.
                m_itemViews[i].position = i * m_itemHeight;

                m_itemViews[i].model = model.GetRandomItem();
            }
        }

        private void DestroyItems()
        {
            foreach (var item in m_itemViews)
            {
                item.model = null;
                GameObjectPool.Recycle(item.gameObject, true);
            }

            Array.Clear(m_itemViews, 0, m_itemViews.Length);
        }

        private void OnRoll()
        {
            var halfItemHeight = m_itemHeight / 2;
            // The stop lands within half an item of the exact distance: with h = 100, min 0.2 and
            // max 0.8, the offset is -50 + 100 * r, so between -30 and +30.
            var stopOffset = -halfItemHeight + m_itemHeight * UnityEngine.Random.Range(m_rollStopOffsetMin, m_rollStopOffsetMax);

            var distanceWithOffset = m_rollScrolledItemCount * m_itemHeight;

            // Keeps the insertion counter below the scroll count between rolls, for example 33 %
            // 30 = 3, so the next roll again counts up toward the won item's step.
            m_itemsCount %= m_rollScrolledItemCount;

            m_data = new RollData
            {
                stopOffset = stopOffset,
                distanceWithOffset = distanceWithOffset + stopOffset,
                distanceWithoutOffset = distanceWithOffset,
                startTime = Time.unscaledTime
            };
            m_rollState = RollState.Rolling;
            model.OnRollBegin();
            m_onSpin.Invoke(true);
        }

        private void Update()
        {
            if (m_rollState == RollState.None)
                return;

            switch (m_rollState)
            {
                case RollState.Rolling:
                    UpdateRolling();
                    break;

                case RollState.Back:
                    UpdateBackRolling();
                    break;

                case RollState.Delay:
                    UpdateDelay();
                    break;
            }
        }

        private void UpdateRolling()
        {
            var progress = m_rollCurve.Evaluate(Mathf.Clamp01((Time.unscaledTime - m_data.startTime) / m_rollDuration));
            

            // The curve output, from 0 to 1, maps onto the full overshoot distance; the phase only
            // advances once that output reaches 1.
            var currentDistance = Mathf.Lerp(0, m_data.distanceWithOffset, progress);
            var distanceOffset = currentDistance - m_data.lastPosition;
            m_data.lastPosition = currentDistance;

            m_itemsContainer.anchoredPosition += Vector2.down * distanceOffset;
            Rotate();

            if (progress >= 1f)
            {
                m_rollState = RollState.Back;
                m_data.startTime = Time.unscaledTime;
            }
        }

        private void UpdateBackRolling()
        {
            var progress = m_rollBackCurve.Evaluate(
                Mathf.Clamp01((Time.unscaledTime - m_data.startTime) / m_rollBackDuration));

            // Moves from the overshoot point back to the exact scroll distance, removing the
            // random offset; m_onReward fires when this settles.
            var currentDistance = Mathf.Lerp(m_data.distanceWithOffset, m_data.distanceWithoutOffset, progress);
            var distanceOffset = currentDistance - m_data.lastPosition;
            m_data.lastPosition = currentDistance;

            m_itemsContainer.anchoredPosition += Vector2.down * distanceOffset;
            Rotate();

            if (progress >= 1f)
            {
                m_rollState = RollState.Delay;
                m_data.startTime = Time.unscaledTime;
                m_onReward.Invoke();
            }
        }

        private void UpdateDelay()
        {
            var delay = Time.unscaledTime - m_data.startTime;

            if (delay > m_rollAfterStopDelay)
            {
                m_lights.SetActive(false);
                m_rollState = RollState.None;
                model.OnRollEnd();
                m_onSpin.Invoke(false);
            }
            else
            {
                // The lights stay on for m_rollAfterStopDelay seconds of unscaled time, then
                // OnRollEnd and m_onSpin(false) close the roll.
                if (!m_lights.gameObject.activeSelf)
                    m_lights.SetActive(true);
            }
        }


        private void Rotate()
        {
            var addedItem = false;

            // A loop rather than an if, because one fast frame can move the container by several
            // item heights.
            while (m_itemsContainer.anchoredPosition.y <= -m_itemHeight)
            {
                m_itemsContainer.anchoredPosition += Vector2.up * m_itemHeight;
                m_itemViews.ShiftLeft();

                // The won item goes in on the step where the counter reaches the scroll count;
                // every other step gets a random item.
                var itemModel = ++m_itemsCount == m_rollScrolledItemCount
                    ? model.GetLastWinnedItem()
                    : model.GetRandomItem();

                var view = m_itemViews.Last();

                // The outgoing model goes back to the roller model before the view takes the new
                // one.
                model.ReuseModel(view.model);
                
                view.model = null;
                view.model = itemModel;
                view.GetComponent<RectTransform>().SetAsLastSibling();

                addedItem = true;

                m_onItemAdded.Invoke();
            }

            if (addedItem)
            {
                // All positions are rewritten once after the rotations, so the reordered array
                // again matches slots 0, h, 2h and stays in step with the container shift.
                for (int i = 0; i < m_itemViews.Length; i++)
                {
                    m_itemViews[i].position = i * m_itemHeight;
                }
            }
        }
    }
}
