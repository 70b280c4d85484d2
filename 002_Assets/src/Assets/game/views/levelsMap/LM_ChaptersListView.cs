using Assets.game.views.levelsMap.chapters;
using DraneTro;
using DraneTro.Arch.View.Lists;
using DraneTro.Tweens;
using UnityEngine;

namespace Assets.game.views.levelsMap
{
    /// <summary>
    /// Scroll list view for the map chapter view. It scrolls to the last opened chapter.
    /// </summary>
    public sealed class LM_ChaptersListView : ScrollListView
    {
        /// <summary>
        /// Animation duration of the scroll to the last level position.
        /// </summary>
        public float m_scrollToBottomDuration = 1.0f;

        /// <summary>
        /// Tween of the scroll animation.
        /// </summary>
        private TweenBase m_scrollToBottomTween;

        /// <summary>
        /// Position of the last unlocked level.
        /// </summary>
        private float m_lastUnlockedLevelPos;

        /// <summary>
        /// Renders an item and remembers the position of the last unlocked chapter.
        /// </summary>
        /// <param name="itemModel">Model of the view.</param>
        /// <param name="y">Position of the item relative to the content.</param>
        /// <param name="size">Size of the item.</param>
        /// <remarks> It assigns <see cref="m_lastUnlockedLevelPos"/>, which is necessary for the scroll functionality(<see cref="ScrollToLastLevel"/>). </remarks>
        protected override void OnRenderItem(DraneTro.Arch.View.IHasKey itemModel, float y, float size)
        {
            // The base call runs first so the item is laid out before its position is recorded for
            // scrolling.
            base.OnRenderItem(itemModel, y, size);

            // Only revealed chapters carry an unlocked flag; locked, coming soon and promo items
            // fail the cast and are skipped.
            var chapterModel = itemModel as LMRevealedChapter;
            // Items render in list order, so the last unlocked chapter rendered wins and its y is
            // kept.
            if (chapterModel != null && chapterModel.unlocked)
            {
                m_lastUnlockedLevelPos = y;
            }
        }

        /// <summary>
        /// Scroll the view to the last unlocked level.
        /// </summary>
        /// <param name="fromCurrent">Choice of initial scroll point; true - current scroll position</param>
        /// <returns>Future that occurs when the animation ends.</returns>
        internal DraneTro.Async.Future ScrollToLastLevel(bool fromCurrent)
        {
            // A running scroll is cancelled so two tweens never write the content position at
            // once.
            if (m_scrollToBottomTween != null)
                m_scrollToBottomTween.Cancel();

            var scrollHeight = scroll.content.rect.height;
            var scrollRect = (RectTransform)scroll.transform;
            // The target is the chapter's y minus the top padding, clamped to the content height
            // less the viewport's; for y 900 and top 50 it is 850.
            var realContentPosition = Mathf.Clamp(m_lastUnlockedLevelPos - offset.top, 0, Mathf.Max(0, scrollHeight - scrollRect.rect.height));
            // When not starting from the current position, the scroll starts 250 units above the
            // target, clamped at 0, so a short glide is always shown.
            var from = fromCurrent ? scroll.content.anchoredPosition.y : Mathf.Clamp(realContentPosition - 250, 0, scrollHeight);

            m_scrollToBottomTween = Tween.fromTo(from,
                                                 realContentPosition,
                                                 m_scrollToBottomDuration,
                                                 Easings.QuadEaseOut,
                                                 v => scroll.content.anchoredPosition = v * Vector2.up);

            // The tween is tied to this game object, and the returned future completes when the
            // animation ends.
            return gameObject.StartTweenAsFuture(m_scrollToBottomTween);
        }

        /// <summary>
        /// Scrolls the view to the bottom of the content.
        /// </summary>
        /// <param name="fromCurrent">Choice of initial scroll point; true - current scroll position</param>
        /// <returns>Future that occurs when the animation ends.</returns>
        internal DraneTro.Async.Future ScrollToEnd(bool fromCurrent)
        {
            if (m_scrollToBottomTween != null)
                m_scrollToBottomTween.Cancel();

            // Normalized positions run from 1 at the top to 0 at the bottom, so 0.2 starts near
            // the end and 0 is the bottom.
            var from   = fromCurrent ? scroll.verticalNormalizedPosition : 0.2f;
            const int to     = 0;

            m_scrollToBottomTween = Tween.fromTo(from,
                                                 to,
                                                 m_scrollToBottomDuration,
                                                 Easings.QuadEaseOut,
                                                 v => scroll.verticalNormalizedPosition = v);

            return gameObject.StartTweenAsFuture(m_scrollToBottomTween);
        }

        /// <summary>
        /// Cancels the scroll animation when the model is reset.
        /// </summary>
        protected override void WillModelReset()
        {
            base.WillModelReset();
            // Cancelling here stops a pending scroll from writing into content built for the next
            // model.
            if (m_scrollToBottomTween != null)
                m_scrollToBottomTween.Cancel();
        }
    }
}
