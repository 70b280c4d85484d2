/*
 * Levels map screen that passes its chapters collection model to an LM_ChaptersListView child on
 * each Render; LevelMap is the model that holds that collection.
 */
#pragma warning disable 649
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.levelsMap
{
    public sealed class LM_View : UIAnimatedView<ILevelMap>
    {
        public LM_ChaptersListView m_chaptersListView;

        /// <summary>
        /// Lets callers reach the list view directly.
        /// </summary>
        public LM_ChaptersListView chaptersList
        {
            get { return m_chaptersListView; }
        }

        protected override void Render()
        {
            base.Render();
            m_chaptersListView.model = model.chapters;
        }
    }

    public class LevelMap : ILevelMap
    {
        public ICollectionViewModel chapters { get; private set; }

        public LevelMap(ICollectionViewModel chapters)
        {
            this.chapters = chapters;
        }
    }
}
