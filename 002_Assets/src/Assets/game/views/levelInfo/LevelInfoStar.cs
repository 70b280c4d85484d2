using DraneTro.Async;

namespace Assets.game.views.levelInfo
{
    /// <summary>
    /// Model representation of the star view.
    /// </summary>
    public class LevelInfoStar : ILevelInfoStar
    {
        /// <summary>
        /// How many stars have been collected for this level.
        /// </summary>
        public IAtom<int> star { get; private set; }

        /// <summary>
        /// Is the level opened.
        /// </summary>
        public IAtom<bool> unlocked { get; private set; }

        /// <summary>
        /// Reward for collecting stars.
        /// </summary>
        public IAtom<string> reward { get; private set; }

        /// <summary>
        /// VM constructor for the view of the star.
        /// </summary>
        /// <param name="star">How many stars have been collected for this level.</param>
        /// <param name="unlocked">Is the level opened.</param>
        /// <param name="reward">Reward for collecting stars.</param>
        public LevelInfoStar(IAtom<int> star, IAtom<bool> unlocked, IAtom<string> reward)
        {
            // The atoms are stored as given; the star view reads them when it renders.
            this.star       = star;
            this.unlocked   = unlocked;
            this.reward     = reward;
        }
    }
}
