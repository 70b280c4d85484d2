using DraneTro;
using DraneTro.Arch.View;
using TMPro;

namespace Assets.game.views.levelsMap
{
    /// <summary>
    /// Header view of a chapter list item.
    /// </summary>
    public sealed class LM_ChapterHeaderView : UIView<ILMChapterHeader>
    {
        /// <summary>
        /// Number text of the chapter view.
        /// </summary>
        public TMP_Text m_numText;

        /// <summary>
        /// Name text of the chapter view.
        /// </summary>
        public TMP_Text m_nameText;

        /// <summary>
        /// Render the UI elements of the view.
        /// </summary>
        protected override void Render()
        {
            // Both texts are read from atoms on every render, so they show whatever the atoms hold
            // at that moment.
            base.Render();

            m_numText.text  = model.num.value;
            m_nameText.text = model.name.value;
        }
    }
}
