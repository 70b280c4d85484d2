/*
 * Shows a level's info screen before play. It presents a title with the level number, three star
 * rows with their gold rewards, the base reward and whether the double-reward ad is ready. Its
 * play action opens the playground for that level, but only while the scene is in focus.
 */
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.account;
using Assets.game.views.levelInfo;
using DraneTro;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using System.Linq;

namespace Assets.game.scenes.levelInfo
{
    class LevelInfoScene : SingleViewScene<LevelInfoView, ILevelInfo>
    {
        private readonly LevelInfoBundle m_bundle;
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();

        public LevelInfoScene(LevelInfoBundle bundle)
        {
            m_bundle = bundle;

            SetHeader(new HeaderState{back = true, energy = true, gold = true, ticket = true, settings = false, footer = false});

            this.CreateView(Defines.UI.LevelInfo, CreateLevelInfo());
        }

        /// <summary>
        /// A star is unlocked when saved level data exists and its star count reaches this star,
        /// e.g. stars = 2 unlocks stars 1 and 2 but not 3.
        /// </summary>
        ILevelInfoStar CreateStar(int starNum, LevelData data)
        {
        	return new LevelInfoStar
        	(
        		star: Atom.Func(() => starNum),
        		unlocked : Atom.Func(() => data != null && data.stars >=starNum),
        		reward :Atom.Func(() => Localization.Localize("GAMERESULT_REWARD_RIGHT", "gold", m_bundle.levelDef.GetAwardForStars(starNum)))
        	);
        }

        protected override void OnBack()
        {
            base.OnBack();
        }

        
        private
        ILevelInfo
        CreateLevelInfo()
        {
            // The account data is looked up once when the view model is built; every star atom
            // reads from that same object, and a null result leaves all stars locked.
            var data = m_account.GetDataForLevel(m_bundle.levelDef.key);
            return new LevelInfo(
                    Atom.Func(() => Localization.Localize("GAMERESULT_LEVEL_NUM", "level", m_bundle.levelNum)),
                    Enumerable
                            .Range(1, 3)
                            .Reverse()
                            .Select(starNum => CreateStar(starNum,data))
                            .ToArray(),
                    Atom.Func(() => Localization.Localize("GAMERESULT_REWARD", "gold", m_bundle.levelDef.reward)),
                    Atom.Func(() => m_ads.IsGameDoubleRewardedReady),
                    () =>
                    {
                        // Taps are ignored unless the scene is in Focus state.
                        if (sceneState != SceneState.Focus) { return; }
                        router.OpenPlayground(new SingleGameBundle(m_bundle.levelDef, m_bundle.levelNum));
                    });
        }
    }
}
