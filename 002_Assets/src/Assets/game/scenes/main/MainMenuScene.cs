/*
 * Builds the main menu. It offers single-player play of the next unlocked level and a PvP entry
 * that stays locked until enough levels are completed. All menu values are computed atoms derived
 * from the account's level list, the flattened level catalogue and the game settings. On
 * construction the scene may also activate the week bonus and open its popup. Pressing back asks
 * for confirmation before quitting the app.
 */
using System;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.tutorialChapter;
using Assets.game.logic.weekBonus;
using Assets.game.model.levels;
using Assets.game.views.mainMenu;
using DraneTro;
using DraneTro.Arch;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.main
{
    internal class MainMenuScene : SingleViewScene<MainMenuView, IMainMenuModel>
    {
        public override string analyticsName => "MainMenuScreen";
        
        private readonly WeekBonus m_weekBonus = Locator.Resolve<WeekBonus>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly TutorialChapterLogic _tutorialChapterLogic = Locator.Resolve<TutorialChapterLogic>();
        private readonly LevelsRepo _levelsRepo = Locator.Resolve<LevelsRepo>();
        private readonly GameSettings _gameSettings = Locator.Resolve<GameSettings>();

        public MainMenuScene(Transform parent = null)
        {
            SetHeader(new HeaderState {back = false, gold = true, ticket = true, energy = true, settings = true, footer = true});

            CreateView(Defines.UI.MainMenu, CreateMainMenuModel(), parent);

            Future future = Future.Value();

            // A current day of zero activates the next bonus before the availability check below,
            // so this activation can make the week bonus popup open in the same constructor.
            if (m_weekBonus.currentDay.value == 0)
                m_weekBonus.ActivateNextBonus();

            if (m_weekBonus.canGetNextBonus.value)
                future = future.Then(() => router.OpenWeekBonus());
        }

        protected override void OnBack()
        {
            var title = Localization.Localize("EXITGAME_POPUP_TITLE");
            var desc = Localization.Localize("EXITGAME_POPUP_DESC");
            var ok = Localization.Localize("EXITGAME_POPUP_OK");
            var no = Localization.Localize("EXITGAME_POPUP_NO");

            router.Alert(title, desc, true, no, ok).Then(button =>
            {
                // The app quits only when the alert resolves with AlertButton.Negative; any other
                // result leaves the menu open.
                if (button == AlertButton.Negative)
                {
                    Application.Quit();
                }
            });
        }

        private IMainMenuModel CreateMainMenuModel()
        {
            // Flattens every chapter's levels, in chapter order, into one array. Level numbers are
            // positions in this array.
            IAtom<LevelDef[]> allLevels = Atom.Func(
                () => _levelsRepo.GetChapters().SelectMany(c => c.levels).ToArray()
            );

            IAtom<LevelDef> nextLevel = Atom.Func(() =>
            {
                var unlockedLevels = m_account.levels.value;
                // The next level is the catalogue entry whose key equals the last key in the
                // account's level list. It is null when that key is not in the catalogue.
                return allLevels.value.FirstOrDefault(l => l.key == unlockedLevels.Last());
            });

            // This gives a one-based position, so the third level (index 2) is numbered 3. If the
            // next level is not found, IndexOf returns -1 and the number becomes 0.
            IAtom<int> nextLevelNum = Atom.Func(() => Array.IndexOf(allLevels.value, nextLevel.value) + 1);

            var playSingle = new Action(() =>
            {
                m_analytics.FirstInteraction("play_single");

                // The analytics interaction is recorded even when no next level exists; in that
                // case no playground opens.
                if (nextLevel.value != null)
                {
                    router.OpenPlayground(new SingleGameBundle(nextLevel.value, nextLevelNum.value));
                }
            });

            var playPvp = new Action(() =>
            {
                m_analytics.FirstInteraction("play_pvp");
                router.OpenPvpChooseMode();
            });
            
            var levelNum = Atom.Func(() => nextLevelNum.value.ToString());

            var isPvpLocked = Atom.Func(() =>
            {
                // PvP stays locked while the count of account levels is below the setting. For
                // example, with 4 levels and 5 required, it is locked and the text reads "4/5".
                return m_account.levels.value.Length < _gameSettings.PvpLevelsRequired;
            });

            var pvpLockText = Atom.Func(() =>
            {
                var completedLevels = m_account.levels.value.Length;
                var required = _gameSettings.PvpLevelsRequired;
                return string.Format("{0}/{1}", completedLevels, required);
            });
            
            return new MainMenuModel(playSingle, playPvp, pvpLockText, isPvpLocked, levelNum);
        }
    }
}
