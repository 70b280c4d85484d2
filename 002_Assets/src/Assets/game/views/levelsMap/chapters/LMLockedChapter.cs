using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.levelsMap.chapters
{
    /// <summary>
    /// Model of a chapter view that is closed.
    /// </summary>
    public class LMLockedChapter : ViewModel, ILMLockedChapter
    {
        /// <summary>
        /// Chapter header.
        /// </summary>
        public ILMChapterHeader header { get; private set; }

        /// <summary>
        /// Completion of levels as a condition to unlock.
        /// </summary>
        public ILMChapterLock completeLevels { get; private set; }

        /// <summary>
        /// Collecting stars as a condition to unlock.
        /// </summary>
        public ILMChapterLock collectStars { get; private set; }

        /// <summary>
        /// Whether the chapter can be unlocked.
        /// </summary>
        public IAtom<bool> canUnlock { get; private set; }

        /// <summary>
        /// Unlock click action.
        /// </summary>
        public Action onUnlockClick { get; private set; }

        /// <summary>
        /// Chapter view constructor.
        /// </summary>
        /// <param name="key">Chapter key.</param>
        /// <param name="header">Chapter header.</param>
        /// <param name="completeLevels">completion of levels as a condition to unlock.</param>
        /// <param name="collectStars">collecting stars as a condition to unlock.</param>
        /// <param name="canUnlock">Possibility to unlock the chapter.</param>
        /// <param name="onUnlockClick">Click action on a button to open.</param>
        public LMLockedChapter(Key key, ILMChapterHeader header, ILMChapterLock completeLevels, ILMChapterLock collectStars, IAtom<bool> canUnlock, Action onUnlockClick) : base(key)
        {
            // All parts are stored as given, and the locked chapter view passes each to its
            // sub-view on render.
            this.header         = header;
            this.completeLevels = completeLevels;
            this.collectStars   = collectStars;
            this.canUnlock      = canUnlock;
            this.onUnlockClick  = onUnlockClick;
        }

        /// <summary>
        /// Try to call the action.
        /// </summary>
        public void OnUnlockClick()
        {
            // TryInvoke is used so a chapter built with no unlock action does nothing on click.
            onUnlockClick.TryInvoke();
        }
    }
}
