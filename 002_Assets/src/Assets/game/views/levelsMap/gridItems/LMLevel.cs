using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.levelsMap.gridItems
{
    /// <summary>
    /// Level model item in the level map scene.
    /// </summary>
    public class LMLevel : ViewModel, ILMLevel
    {
        /// <summary>
        /// Title of the model of a map level.
        /// </summary>
        public IAtom<string> num { get; private set; }

        /// <summary>
        /// Time in which the level was completed.
        /// </summary>
        public IAtom<string> time { get; private set; }

        /// <summary>
        /// Is level unlocked.
        /// </summary>
        public IAtom<bool> unlocked { get; private set; }

        /// <summary>
        /// How many stars have been assigned to complete this level.
        /// </summary>
        public IAtom<int> stars { get; private set; }

        /// <summary>
        /// Click on a level.
        /// </summary>
        public Action onClick { get; private set; }

        /// <summary>
        /// Constructor for the model of the map item level.
        /// </summary>
        /// <param name="key">Level Key.</param>
        /// <param name="num">Title of the model of a map level.</param>
        /// <param name="time">Time in which the level was completed.</param>
        /// <param name="unlocked">Is the level opened.</param>
        /// <param name="stars">How many stars have been assigned to complete this level.</param>
        /// <param name="onClick">Click on a level.</param>
        public LMLevel(Key key, IAtom<string> num, IAtom<string> time, IAtom<bool> unlocked, IAtom<int> stars, Action onClick) : base(key)
        {
            // All atoms and the action are stored as given; the level view reads them on each
            // render.
            this.num        = num;
            this.time       = time;
            this.unlocked   = unlocked;
            this.stars      = stars;
            this.onClick    = onClick;
        }

        /// <summary>
        /// Invokes the click action if it is set.
        /// </summary>
        public void OnClick()
        {
            // TryInvoke is used so a level with no click action ignores taps.
            onClick.TryInvoke();
        }
    }
}
