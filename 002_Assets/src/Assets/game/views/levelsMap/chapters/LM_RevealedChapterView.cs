using UnityEngine;
using UnityEngine.UI;
using DraneTro.Arch.View;
using System;

namespace Assets.game.views.levelsMap.chapters
{
    /// <summary>
    /// Revealed chapter view in the map scene.
    /// </summary>
    public sealed class LM_RevealedChapterView : KeyedUIView<ILMRevealedChapter>
    {
        /// <summary>
        /// Chapter header.
        /// </summary>
        public LM_ChapterHeaderView m_headerView;

        /// <summary>
        /// View of levels of a chapter.
        /// </summary>
        public LM_GridView m_levelsGridView;

        /// <summary>
        /// Tip icon image of levels of a chapter.
        /// </summary>
        public Image icon_tip;

        /// <summary>
        /// Tips images of each chapter.
        /// </summary>
        public Sprite[] iconForTips;


        /// <summary>
        /// Calculates the height of a grid of levels of a chapter.
        /// </summary>
        /// <param name="model">Chapter model to calculate levels from.</param>
        /// <returns>Returns the size of the GridView.</returns>
        public override Vector2 CalcSize(ILMRevealedChapter model)
        {
            // The chapter's height depends only on its level grid, so the list can size the item
            // before it is rendered.
            return m_levelsGridView.CalcSize(model.levels);
        }

        /// <summary>
        /// UI elements of a chapter view of the map scene.
        /// </summary>
        protected override void Render()
        {
            base.Render();

            m_headerView.model      = model.header;
            m_levelsGridView.model  = model.levels;

            var sizeDelta            = rectTransform.sizeDelta;
            // Only the height is changed; the width keeps its layout value.
            sizeDelta.y              = m_levelsGridView.CalcSize(model.levels).y;
            rectTransform.sizeDelta  = sizeDelta;

            var numText = model.header.num.value;
            // Only the last character of the chapter number is used, so "12" gives 2 and "10"
            // gives 0.
            numText = numText.Substring(numText.Length - 1);
            int iconNumber = Convert.ToInt32(numText);
            // A parsed digit d picks sprite d - 1, wrapping at the number of sprites, so chapter
            // "3" shows the third tip sprite and "10" the last one.
            icon_tip.sprite = iconForTips[(iconNumber + iconForTips.Length - 1) % iconForTips.Length];
        }
    }
}
