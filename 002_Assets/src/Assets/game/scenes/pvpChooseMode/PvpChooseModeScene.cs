/*
 * Builds the PvP mode selection screen. It shows three mode items plus the player's name and
 * rating. Each item is unlocked or locked from progress: race needs the tutorial chapter to be
 * finished, and dead race needs three grabbed sets. Royal race has no unlocked branch. Tapping an
 * unlocked mode checks energy for that mode and opens the PvP playground. The scene subscribes to
 * PvpManager stats in its constructor, and OnDrop removes that subscription and disconnects.
 */
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.energy;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.tutorialChapter;
using Assets.game.model.levels;
using Assets.game.views.pvpChooseMode;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.pvpChooseMode
{
    internal class PvpChooseModeScene : SingleViewScene<PvpChooseModeView, Assets.game.views.pvpChooseMode.PvpChooseMode>
    {
        public override string analyticsName => "PreRacePvPScreen";
        
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly LevelsRepo m_levelsRepo = Locator.Resolve<LevelsRepo>();
        private readonly EnergyLogic m_energyLogic = Locator.Resolve<EnergyLogic>();
        private readonly TutorialChapterLogic m_tutorialChapterLogic = Locator.Resolve<TutorialChapterLogic>();

        /// <summary>
        /// The view receives only a copy of this value taken when the model is built, so later
        /// writes by OnAppStats do not reach an already built model.
        /// </summary>
        private readonly IMutableAtom<string> m_stats;

        //-----------------------------------------------

        public PvpChooseModeScene()
        {
            SetHeader(new HeaderState {back = true, footer = true, gold = true, energy = true, ticket = true, settings = false});

            m_stats = Atom.Value("");

            CreateView(Defines.UI.PvpChooseMode, CreateChooseMode);

            // OnDrop removes this handler; without that removal, PvpManager.instance would keep
            // the dropped scene alive and keep calling it.
            PvpManager.instance.onAppStatsChanged += OnAppStats;
        }

        protected override void OnDrop()
        {
            PvpManager.instance.onAppStatsChanged -= OnAppStats;
            // Disconnect runs after the handler is removed, so events raised during the disconnect
            // do not reach this scene.
            PvpManager.instance.Disconnect();
            
            base.OnDrop();
        }

        private void OnAppStats(int playersOnMaster, int playersInRooms, int roomCount)
        {
            m_stats.value = string.Empty;
        }

        protected override void OnBack()
        {
            router.OpenHome();
        }

        private Assets.game.views.pvpChooseMode.PvpChooseMode CreateChooseMode(BuildContext context)
        {
            return new Assets.game.views.pvpChooseMode.PvpChooseMode
            {
                stats = m_stats.value,
                userName = m_account.userName.value,
                rating = "" + m_account.rating,
                onEditProfile = () => OnEditProfile(),

                race = CreateRaceModeItem("race".asKey()),
                deadRace = CreateDeadRaceItem("deadrace".asKey()),
                royalRace = CreateRoyalRaceItem("royalrace".asKey()),
            };
        }

        private PvpChooseModeItem CreateRaceModeItem(Key key)
        {
            // When the tutorial chapter is not finished, the item shows completed/total progress,
            // and a tap routes home instead of starting a race.
            if (m_tutorialChapterLogic.isCompleted)
            {
                return new PvpChooseModeItem(key)
                {
                    unlocked = true,
                    lockText = string.Empty,
                    onTap = () => LoadRacePvPMode(GameType.Race, false),
                };
            }

            var total = m_tutorialChapterLogic.totalLevels;
            var completed = m_tutorialChapterLogic.completedLevels;

            return new PvpChooseModeItem(key)
            {
                unlocked = false,
                lockText = "PVP_MODE_LOCK_TUTORIAL".L("current", completed, "total", total),
                onTap = () => router.OpenHome(),
            };
        }

        private PvpChooseModeItem CreateDeadRaceItem(Key key)
        {
            GetCollectionInfo(out var collectedCollections);

            // Dead race unlocks at three or more grabbed sets and turns player-to-player
            // collisions on. With two sets, it is locked with progress 2 of 3, and a tap opens the
            // sets screen.
            if (collectedCollections >= 3)
            {
                return new PvpChooseModeItem(key)
                {
                    unlocked = true,
                    lockText = string.Empty,
                    onTap = () => LoadRacePvPMode(GameType.DeadRace, true),
                };
            }

            return CreateCollectionLockedItem(key, collectedCollections, 3);
        }

        private PvpChooseModeItem CreateRoyalRaceItem(Key key)
        {
            GetCollectionInfo(out var collectedCollections);
            
            // The only outcome other than the collection lock is exactly 20 sets, which shows
            // "coming soon". Any other count, such as 5 or 21, shows the collection lock against a
            // total of 20, so this mode never reaches LoadRacePvPMode.
            if (collectedCollections == 20)
            {
                return CreateComingSoonLockedItem(key);
            }
            
            return CreateCollectionLockedItem(key, collectedCollections, 20);
        }

        private PvpChooseModeItem CreateCollectionLockedItem(Key key, int collected, int total)
        {
            return new PvpChooseModeItem(key)
            {
                unlocked = false,
                lockText = "PVP_MODE_LOCK_COLLECTION".L("current", collected, "total", total),
                onTap = () => router.OpenSets(),
            };
        }

        private PvpChooseModeItem CreateComingSoonLockedItem(Key key)
        {
            return new PvpChooseModeItem(key)
            {
                unlocked = false,
                lockText = "PVP_MODE_LOCK_COMINGSOON".L(),
                onTap = () => { },
            };
        }

        private void GetCollectionInfo(out int collectedCollections)
        {
            // The collected count is the length of the account's grabbed sets array.
            collectedCollections = m_account.grabbedSets.value.Length;
        }
        //-----------------------------------------------

        private void OnEditProfile()
        {
            // Taps that arrive while the scene is not focused are ignored, so no route opens
            // from a dropped scene.
            if (sceneState != SceneState.Focus) return;

            m_analytics.FirstInteraction("pvpmenu_editname");

            router.NameInputAlert();
        }

        private void LoadRacePvPMode(GameType gameMode, bool usePlayerCollisions)
        {
            // Like OnEditProfile, this ignores taps unless the scene has focus.
            if (sceneState != SceneState.Focus) return;

            var definition = LevelsDb.Load();
            D.Log(new object[] { "[PvpChooseModeScene]", definition });

            // IgnoreLayerCollision changes a global physics setting for the Player layer against
            // itself. It is applied before the energy check, so it stays changed even when the
            // method leaves through the no-energy route.
            var playerLayer = LayerMask.NameToLayer("Player");
            Physics.IgnoreLayerCollision(playerLayer, playerLayer, !usePlayerCollisions);


            // Gets the definition for the chosen mode; First throws if LevelsDb lists no mode of
            // this type.
            var gameModeDefinition = definition.GameModes.First(x => x.GameType == gameMode);
            if (!m_energyLogic.HasEnergy(gameModeDefinition.EnergyFee))
            {
                m_analytics.FirstInteraction("pvpmenu_noenergy");
                router.OpenNoEnergy();
                return;
            }

            m_analytics.FirstInteraction("pvpmenu_playrace");

            // The bundle always uses the PvP map from LevelsDb, combined with the chosen mode's
            // definition, the bot configuration and the game type.
            var pvpGameBundle = new PvpGameBundle(Locator.Resolve<IAccount>(), definition.Pvp, gameModeDefinition, definition.BotConfiguration, gameMode);
            router.OpenPvpPlayground(pvpGameBundle);
        }
    }
}
