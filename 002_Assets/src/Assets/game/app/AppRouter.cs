/*
 * Routes the app between scenes through the base Router's SetScene and PushScene and raises events
 * when scenes are created or resumed. Full-screen switches run inside a LoaderScene through
 * OpenLoader. OpenLoader unfocuses the current scene, drives the load action, and turns its
 * outcome into the returned future. Dialogs are pushed with a callback that completes a Completer,
 * and the callers await that Completer's future. Each dialog keeps its own scene in a captured
 * variable, so the scene's button callback can RouteBack to close itself. Screen opens are
 * reported to the IAnalytics resolved from the Locator. AppRouterNode lets a Klak wiring graph
 * trigger three of these routes.
 */
using System;
using DraneTro.Async;
using DraneTro.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.game.logic;
using Assets.game.logic.account;
using Assets.game.model.shared;
using Assets.game.model.shared.award;
using Assets.game.model.starterpack;
using Assets.game.scenes.alertBox;
using Assets.game.scenes.authors;
using Assets.game.scenes.levelInfo;
using Assets.game.scenes.missionMap;
using Assets.game.scenes.noEnergy;
using Assets.game.scenes.questCompleted;
using Assets.game.scenes.questNext;
using Assets.game.scenes.mainScrollView;
using Assets.game.scenes.rateUs;
using Assets.game.scenes.game;
using Assets.game.scenes.gameChooseControl;
using Assets.game.scenes.gameResult;
using Assets.game.scenes.loader;
using Assets.game.scenes.pvpChooseMode;
using Assets.game.scenes.pvpGameResult;
using Assets.game.scenes.pvpLock;
using Assets.game.scenes.settings;
using Assets.game.scenes.starterpack;
using Assets.game.scenes.storeGrab;
using Assets.game.logic.analytics;
using Assets.game.views.currencies;
using Assets.game.scenes.facebookPromo;
using Assets.game.scenes.pvpGame;
using Assets.game.scenes.dailyBonus;

namespace Assets.game.app
{
    class AppRouter : Router<IAppScene>, IAppRouter
    {
        public Action appLoaded;

        private IAppRouter appRouterImplementation;

        /// <summary>
        /// Raised from OnCreated after the base handling, once for each scene the router creates.
        /// </summary>
        public event Action<IAppScene> onSceneCreated;
        public event Action<IAppScene> onSceneResumed;
        /// <summary>
        /// Raised before SetScene in the main menu, levels map, playground and PvP game paths; it
        /// is not raised when the choose-mode or result scenes are set.
        /// </summary>
        public event Action beforeRootChanged;

        public bool currentSceneIsStore
        {
            get
            {
                // The && short-circuits, so the cast to MainScrollScene runs only after the type
                // check has passed.
                return activeSceneType == typeof(MainScrollScene) && ((MainScrollScene)activeScene).activeScreen == ScreenType.Store;
            }
        }

        public bool currentSceneIsMainScroll
        {
            get
            {
                return activeSceneType == typeof(MainScrollScene);
            }
        }

        protected override void OnDropped(IAppScene scene)
        {
            base.OnDropped(scene);
        }

        protected override void OnCreated(IAppScene scene)
        {
            base.OnCreated(scene);

            // Null when nothing has subscribed, hence the check before invoking.
            if (onSceneCreated != null)
                onSceneCreated(scene);
        }

        protected override void OnPaused(IAppScene scene)
        {
            base.OnPaused(scene);
        }

        protected override void OnResumed(IAppScene scene)
        {
            base.OnResumed(scene);

            if (onSceneResumed != null)
                onSceneResumed(scene);
        }

        /// <summary>
        /// Adapts an action that needs no load token to the full overload and passes no cancel
        /// handler.
        /// </summary>
        private Future OpenLoader(Func<ProgressHandler, Future> action)
        {
            return this.OpenLoader((p, token) =>
            {
                return action(p);
            });
        }

        /// <summary>
        /// The current scene loses focus before the loader opens, so it can leave while the
        /// loader covers the switch. The returned future settles when the action does, and the
        /// loader scene is dropped either way, on success or failure.
        /// </summary>
        private Future OpenLoader(Func<ProgressHandler, SceneLoadToken, Future> action, Func<ProgressHandler, Future> onCancel = null)
        {
            activeScene.ApplySceneEvent(SceneEvent.Unfocus);

            // The caller gets this completer's future, which settles when the action does, rather
            // than the chain that also drops the loader.
            var completer = new Completer();

            var scene = new LoaderScene(onCancel);
            scene.Load(action).Then(() => completer.Complete()).Catch(ex => completer.CompleteException(ex)).WhenComplete(() => scene.Drop());

            return completer.future;
        }

        public void OpenAuthors()
        {
            // AuthorsScene opens straight on top of the current scene, with no loader and no
            // future for the caller.
            PushScene(() => new AuthorsScene(), true);
        }

        public Future OpenRoulette()
        {
            return OpenMainMenu(ScreenType.Roulette);
        }

        public Future OpenStore()
        {
            return OpenMainMenu(ScreenType.Store);
        }

        public Future OpenSets()
        {
            return OpenMainMenu(ScreenType.Sets);
        }

        public Future OpenCollection()
        {
            return OpenMainMenu(ScreenType.Collection);
        }

        public Future OpenHome()
        {
            return OpenMainMenu(ScreenType.Home);
        }

        /// <summary>
        /// Inside MainScrollScene only the screen changes, synchronously and with no loader; for
        /// example, OpenStore from the Home screen just calls GoToScreen(Store). From any other
        /// scene a new MainScrollScene is loaded under the loader.
        /// </summary>
        private Future OpenMainMenu(ScreenType screenType)
        {
            if (!currentSceneIsMainScroll)
            {
                return OpenLoader((progress) =>
                {
                    return OpenMainMenuInternal(progress, screenType);
                });
            }
            else
            {
                return Future.Sync(() =>
                {
                    ((MainScrollScene)activeScene).GoToScreen(screenType);
                });
            }
        }

        /// <summary>
        /// The completer is settled from the scene's Load inside the factory given to SetScene, so
        /// the returned future tracks that load's success or failure.
        /// </summary>
        internal Future OpenMainMenuInternal(ProgressHandler progress, ScreenType screenType)
        {
            var completer = new Completer();

            if (beforeRootChanged != null) beforeRootChanged();
            SetScene(() =>
            {
                var scene = new MainScrollScene(screenType);
                scene.Load(progress).Then(() => completer.Complete()).Catch(ex => completer.CompleteException(ex));
                return scene;
            });

            return completer.future;
        }

        public Future OpenWeekBonus()
        {
            // OpenWeekBonusInternal matches the progress-only overload; it pushes the scene and
            // returns a completed future, so the loader's action finishes at once.
            return this.OpenLoader(OpenWeekBonusInternal);
        }

        public void OpenPvpLock()
        {
            PushScene(() => new PvpLockScene(), true);
        }

        public Future OpenPvpChooseMode()
        {
            this.TrackScreenOpen("LoadRacePvPScreen");
            // Both steps are chained from Future.Value(): the main menu is first loaded on its
            // Store screen, then the choose-mode scene is set once that load succeeds.
            return OpenLoader(
                (p) =>
                    Future.Value()
                    .Then(() => OpenMainMenuInternal(p, ScreenType.Store))
                    .Then(() => OpenPvpChooseModeInternal())
            );
        }

        public void OpenPvpChooseModeInternal()
        {
            this.TrackScreenOpen("PreRacePvPScreen");
            // Passes a null index to the footer scroll, which AppContext forwards only while the
            // footer is visible.
            DraneTro.Unity.Locator.Resolve<IAppContext>().MainMenuScroll(null);
            SetScene(() => new PvpChooseModeScene());
        }

        public void OpenPvpGameResult(PvpGameResultBundle bundle)
        {
            // Public entry that delegates to the internal method, which also tracks the screen and
            // sets the scene.
            OpenPvpGameResultInternal(bundle);
        }

        internal void OpenPvpGameResultInternal(PvpGameResultBundle bundle)
        {
            this.TrackScreenOpen("WinPvPScreen");
            SetScene(() => new PvpGameResultScene(bundle));
        }

        public Future OpenLevelsMap()
        {
            return OpenLoader((p) => OpenLevelsMapInternal(p));
        }

        public Future OpenFacebookPromo()
        {
            // The returned future is already complete, so callers do not wait for the promo to
            // close.
            PushScene(() => new FacebookPromoScene(), false);
            return Future.Value();
        }

        private Future OpenLevelsMapInternal(ProgressHandler progress)
        {
            var completer = new Completer();

            if (beforeRootChanged != null) beforeRootChanged();
            SetScene(() =>
            {
                var scene = new MissionMapScene();
                // The analytics ID comes from the scene itself and is tracked when the factory
                // runs.
                this.TrackScreenOpen(scene.analyticsName);

                // Sent from inside the factory, at the same time as the map scene is created.
                DraneTro.Unity.Locator.Resolve<IAppContext>().MainMenuScroll(null);

                scene.Load(progress).Then(() =>
                {
                    completer.Complete();
                }).Catch(ex => completer.CompleteException(ex));
                return scene;
            });

            return completer.future;
        }

        public Future OpenPlayground(SingleGameBundle bundle)
        {
            this.TrackScreenOpen("LoadRaceSingleScreen");

            return OpenLoader((p, token) =>
            {
                return OpenPlaygroundInternal(p, bundle, token);
            });
        }

        public Future OpenPvpPlayground(PvpGameBundle bundle)
        {
            this.TrackScreenOpen("LoadCancelScreen");
            return OpenLoader((p, token) =>
            {
                return OpenPlaygroundInternal(p, bundle, token);
            }, p => {
                return OpenMainMenuInternal(p, ScreenType.Home).Then(() => OpenPvpChooseModeInternal());
            });
        }

        private void TrackScreenOpen (string screenId)
        {
            DraneTro.Unity.Locator.Resolve<IAnalytics>().TrackScreenOpen(screenId);
        }

        private Future OpenPlaygroundInternal(ProgressHandler progress, GameBundle bundle, SceneLoadToken token)
        {
            this.TrackScreenOpen("GamePvPScreen");
            var completer = new Completer();

            if (beforeRootChanged != null) beforeRootChanged();
            // The bundle's runtime type picks the scene: SingleGameBundle makes a SingleGameScene
            // and PvpGameBundle a PvpGameScene. Any other type throws inside the factory.
            SetScene<GameScene>(() =>
            {
                GameScene scene = null;

                if (bundle is SingleGameBundle)
                {
                    scene = new SingleGameScene((SingleGameBundle)bundle);
                }
                else if (bundle is PvpGameBundle)
                {
                    scene = new PvpGameScene((PvpGameBundle)bundle);
                }
                else throw new Exception("Unexpected game bundle type " + bundle.GetType().Name);

                // The loader's token is passed on to the game scene's Load, together with the
                // progress handler.
                scene.Load(progress, token).Then(() => completer.Complete()).Catch(ex => completer.CompleteException(ex));
                return scene;
            });

            return completer.future;
        }

        /// <summary>
        /// No loader is used here: the view is set directly, with dependencies taken from the
        /// Locator and PvpManager.instance, and the future returned is already complete.
        /// </summary>
        public Future OpenPvpGame(PvpGameBundle bundle)
        {
            if (beforeRootChanged != null) beforeRootChanged();
            this.TrackScreenOpen("GamePvPScreen");

            SetScene(() =>
            {
                return new PvpGameSceneView(
                    bundle,
                    DraneTro.Unity.Locator.Resolve<IAccount>(),
                    DraneTro.Unity.Locator.Resolve<IAnalytics>(),
                    PvpManager.instance
                );
            });

            return Future.Value();
        }

        public void OpenGameResult(GameResultBundle bundle)
        {
            this.TrackScreenOpen("WinSingleScreen");
            SetScene(() => new GameResultScene(bundle));
        }

        public Future OpenStarterpack()
        {
            // If the Store screen is already showing, the pack is pushed at once. Otherwise the
            // main menu is loaded on Store under the loader, and the pack is pushed after that
            // load succeeds.
            if (!currentSceneIsStore)
            {
                return OpenLoader((progress) =>
                {
                    return Future.Value()
                        .Then(() => OpenMainMenuInternal(progress, ScreenType.Store))
                        .Then(() =>
                        {
                            return OpenStarterpackInternal();
                        });
                });
            }
            else
            {
                return OpenStarterpackInternal();
            }
        }

        private Future OpenStarterpackInternal()
        {
            Completer completer = new Completer();
            this.TrackScreenOpen("BankOffer1Screen");
            PushScene(() => new StarterpackScene(), true);
            // The completer is completed right after the push, so the future does not wait for the
            // starterpack scene to close.
            completer.Complete();
            return completer.future;
        }

        public void OpenSettings()
        {
            this.TrackScreenOpen("SettingControlScreen");
            PushScene(() => new SettingsScene(), true);
        }

        public void OpenLevelInfo(LevelInfoBundle bundle)
        {
            this.TrackScreenOpen("PreRaceSingleScreen");

            PushScene(() => new LevelInfoScene(bundle), false);
        }

        public Future ShowQuestCompleted()
        {
            var completer = new Completer();

            // The third PushScene argument completes the future, so the caller resumes through
            // that callback rather than at the push.
            PushScene(() => new QuestCompletedScene(), false, () => { completer.Complete(); });

            return completer.future;
        }

        public Future ShowQuestNext()
        {
            var completer = new Completer();

            PushScene(() => new QuestNextScene(), false, () => { completer.Complete(); });

            return completer.future;
        }

        public Future OpenGrab(
            string title,
            AwardDef awardDef,
            bool overlay = true)
        {
            var completer = new Completer();

            // The lambda captures the variable, not its value, so onGrab routes back the scene
            // that the factory assigned.
            IAppScene scene = null;
            Action onGrab = () => RouteBack(scene);

            this.TrackScreenOpen("RewardInMainScreen");

            // overlay goes both to the scene and to PushScene's second argument.
            PushScene(() => scene = new StoreGrabScene(title, awardDef, onGrab, overlay), overlay, () =>
            {
                completer.Complete();
            });

            return completer.future;
        }

        public Future<int?> OpenRateUs()
        {
            var completer = new Completer<int?>();

            IAppScene scene = null;
            PushScene(() => scene = new RateUsScene(completer), false);
            // The scene completes the completer it was given, and the router then routes that
            // scene back, so the returned future continues only after RouteBack.
            return completer.future.Then(() => RouteBack(scene));
        }

        public Future OpenChooseGameControl()
        {
            var completer = new Completer();

            PushScene(() =>
            {
                // Declared inside the factory so that each created scene's callback captures and
                // routes back its own instance.
                IAppScene scene = null;
                return scene = new GameChooseControlScene(() =>
                {
                    RouteBack(scene);
                });
            }, false, () => completer.Complete());

            return completer.future;
        }

        public void OpenNoEnergy()
        {
            this.TrackScreenOpen("EnergyAddScreen");
            PushScene(() => new NoEnergyScene(), false);
        }

        /// <summary>
        /// pressed starts as Cancel, so a close that never calls the button callback still completes the
        /// future with Cancel. The completer is resolved from the close callback and not from the
        /// button handler, so callers resume only after the dialog is gone.
        /// </summary>
        public Future<AlertButton> Alert(
            string title,
            string message,
            bool cancellable,
            string positive = null,
            string negative = null,
            AlertMode alertMode = AlertMode.Default)
        {
            var completer = new Completer<AlertButton>();

            IAppScene scene = null;
            AlertButton pressed = AlertButton.Cancel;

            PushScene(() => {
                return scene = new AlertBoxScene(title, message, cancellable, positive, negative, alertMode, (button) =>
                {
                    // Example: a Negative click sets pressed to Negative before RouteBack. A value
                    // not listed here leaves pressed unchanged.
                    switch (button)
                    {
                        case AlertBoxButton.Positive: pressed = AlertButton.Positive; break;
                        case AlertBoxButton.Negative: pressed = AlertButton.Negative; break;
                        case AlertBoxButton.Close: pressed = AlertButton.Cancel; break;
                    }

                    RouteBack(scene);
                });
            }, false, () =>
            {
                completer.Complete(pressed);
            });

            return completer.future;
        }

        public Future<string> InputAlert(
            string title,
            string message,
            string subMessage,
            string input,
            string positive = null,
            string negative = null)
        {
            var completer = new Completer<string>();

            PushScene(() =>
            {
                IAppScene scene = null;
                return scene = new AlertInputBoxScene(title, message, subMessage, input, positive, negative,
                    (resultText) =>
                    {
                        // The text is delivered before RouteBack, the opposite order to Alert,
                        // which completes only in the close callback.
                        completer.Complete(resultText);
                        RouteBack(scene);
                    });
            }, false);

            return completer.future;
        }

        public Future NameInputAlert()
        {
            var completer = new Completer();

            PushScene(() =>
            {
                IAppScene scene = null;
                return scene = new NameAlertBox(() =>
                {
                    // As in InputAlert, the future is completed before the dialog is routed back,
                    // and no close callback is passed to PushScene.
                    completer.Complete();
                    RouteBack(scene);
                });
            }, false);

            return completer.future;
        }

        bool IAppRouter.RouteBack(IAppScene scene)
        {
            // Explicit interface implementations cannot be called through this, so the call binds
            // to the class's own RouteBack.
            return this.RouteBack(scene);
        }

        private Future OpenWeekBonusInternal(ProgressHandler progress)
        {
            // Pushed with no loading work, so the returned future is already complete.
            PushScene(() => new WeekBonusScene(), true);
            return Future.Value();
        }
    }

    [AddComponentMenu("Klak/Wiring/Game/Router")]
    public class AppRouterNode : global::Klak.Wiring.NodeBase
    {
        /// <summary>
        /// Selects which router entry Open calls; the choice is made in the inspector.
        /// </summary>
        enum Screen
        {
            MainMenu,
            PvpChooseMode,
            FacebookPromo
        }

        [SerializeField, Klak.Wiring.Varlet]
        Screen screen = Screen.MainMenu;
        [Klak.Wiring.Inlet]
        public void Open()
        {
            // The router comes from the Locator on each call, and the futures returned by the
            // router calls below are ignored.
            IAppRouter router = DraneTro.Unity.Locator.Resolve<IAppRouter>();

            switch (screen)
            {
                case Screen.MainMenu:
                    router.OpenHome();
                    break;

                case Screen.PvpChooseMode:
                    router.OpenPvpChooseMode();
                    break;

                case Screen.FacebookPromo:
                    router.OpenFacebookPromo();
                    break;

                default:
                    // Reached only if the serialized field holds a value outside the enum's three
                    // members.
                    Debug.Log("Unexpected screen " + screen);
                    break;
            }
        }
    }
}
