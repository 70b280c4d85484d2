using System;
using DraneTro.Async;

namespace Assets.game.views.levelInfo
{
    /// <summary>
    /// Model of the level info screen: level number, stars, total reward and the play action.
    /// </summary>
    public class LevelInfo : ILevelInfo
    {
        private readonly Action m_onPlay;

        public IAtom<string> levelNum { get; private set; }

        public ILevelInfoStar[] stars { get; private set; }

        public IAtom<string> reward { get; private set; }

        public LevelInfo(IAtom<string> levelNum, ILevelInfoStar[] stars, IAtom<string> reward, IAtom<bool> doubleRewardReady, Action onPlay)
        {
            this.levelNum           = levelNum;
            this.stars              = stars;
            this.reward             = reward;
            m_onPlay                = onPlay;
        }

        public void OnPlay()
        {
            m_onPlay();
        }
    }
}
