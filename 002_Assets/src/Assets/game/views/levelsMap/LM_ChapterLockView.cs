/*
 * Shows a chapter's lock state as a toggle and an optional description text, read from the atoms
 * held by LMChapterLock.
 */
#pragma warning disable 649
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Assets.game.views.levelsMap
{
    public sealed class LM_ChapterLockView : UIView<ILMChapterLock>
    {
        [NotNull]
        public Toggle m_unlockedToggle;
        public TMP_Text m_descriptionText;

        protected override void Render()
        {
            base.Render();
            m_unlockedToggle.isOn = model.unlocked.value;
            // The description text is optional; Unity's null check skips it when it is not
            // assigned.
            if(m_descriptionText) m_descriptionText.text = model.description.value;
        }
    }

    public class LMChapterLock : ILMChapterLock
    {
        public IAtom<bool> unlocked { get; private set; }
        public IAtom<string> description { get; private set; }

        public LMChapterLock(IAtom<bool> unlocked, IAtom<string> description)
        {
            this.unlocked = unlocked;
            this.description = description;
        }
    }
}
