/*
 * Runs one single-player level. It builds the in-game, pause and lose views, loads the level
 * scene, and then reacts to game events such as coins, chests, queries, death and reaching the
 * door. Play is held through separate pause flags (Gameplay, Chest, Query and Death). Each flag is
 * set and cleared by its own events, so one overlay closing does not release a hold set by
 * another. Query events are queued in m_pendingQueries until control-mode setup finishes. Chest
 * rewards, revives and replays run through ad futures, and reaching the door saves the best
 * result, unlocks what comes next and opens the result screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.dropSystem;
using Assets.game.logic.rateUs;
using Assets.game.model.levels;
using Assets.game.model.shared.award;
using Assets.game.scenes.collection;
using Assets.game.views.chest;
using Assets.game.views.currencies;
using Assets.game.views.game;
using Assets.game.views.gameLose;
using DraneTro.Arch;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;
using static DraneTro.Localization.StaticImport;
using Object = UnityEngine.Object;

namespace Assets.game.scenes.game
{
	internal class SingleGameScene : GameScene
	{
		private static int s_TotalStartedLevelsPerSession = 0;

		private readonly RateUs     m_rateUs        = Locator.Resolve<RateUs>();
		private readonly IAnalytics m_analytics     = Locator.Resolve<IAnalytics>();
		private readonly Ads        m_ads           = Locator.Resolve<Ads>();
		/// <summary>
		/// Kind of the chest most recently opened in the level; it drives the chest title and picks
		/// the drop and the analytics event in UnlockChest.
		/// </summary>
		private readonly IMutableAtom<Chest.Kind> m_chestType;
		private readonly IAtom<string> m_chestTitle;
		private readonly IAwardBuilder m_awardBuilder = Locator.Resolve<IAwardBuilder>();

		private readonly AppSettings _appSettings  = Locator.Resolve<AppSettings>();
		private readonly GameSettings _gameSettings = Locator.Resolve<GameSettings>();

		private readonly SingleGameBundle m_bundle;

		protected GameView      m_gameView;
		protected GamePauseView m_gamePauseView;
		protected GameLoseView  m_loseView;

		protected ChestView     m_chestView;

		/// <summary>
		/// Pending delayed hide of the query panel; while it is set, a new query open cancels it
		/// instead of showing the panel again.
		/// </summary>
		private Timer m_queryHideTimer;
		/// <summary>
		/// Id of the chest waiting to be unlocked through a rewarded ad; set when a chest opens and
		/// cleared once it is unlocked.
		/// </summary>
		private int?  m_lastChestId;
		private Timer m_chestHideTimer;

		/// <summary>
		/// Query actions queued before setup finishes; the list is set to null after they are
		/// replayed, and from then on InvokeGameQuery runs actions at once.
		/// </summary>
		private List<Action>     m_pendingQueries = new List<Action>();
		/// <summary>
		/// Gold shown in the counter, which trails m_totalGold while coin particles animate.
		/// </summary>
		private IMutableAtom<int> m_visibleGold;

		protected AudioPlayer m_theme;

		public SingleGameScene(SingleGameBundle bundle)
		{
			m_bundle = bundle;
			m_visibleGold = Atom.Value(0);
			m_chestType =
					Atom.Value<Chest.Kind>(Chest.Kind.Wooden);

			// Recomputed from m_chestType, so the chest panel title follows the kind set in
			// OnGameChestOpened.
			m_chestTitle = Atom.Func(()=>Localization.Localize(
				m_chestType.value == Chest.Kind.Golden
					? "GAME_GOLDEN_CHEST_TITLE"
					: "GAME_WOODEN_CHEST_TITLE"));
		}

		protected override IEnumerator LoadInternal(ProgressHandler progress, SceneLoadToken token)
		{
			// A chapter theme is optional; without one m_theme stays null and OnDrop does not stop
			// it.
			var chapter = m_levelsRepo.GetChapter(m_bundle.levelDef);
			var theme = chapter.audio;
			if (theme != null)
			{
				m_theme = Audio.GetPlayer(theme);
				m_theme.Play();
			}

			var gameModel = CreateGameModel();
			m_gameView = UIViews.Resolve<GameView, IGameViewModel>(Defines.UI.Game, gameModel);
			// The chest panel starts hidden and appears only through OnGameChestOpened.
			m_gameView.chest.Hide();

			var gamePauseModel = CreateGamePauseModel();
			m_gamePauseView = UIViews.Resolve<GamePauseView, GamePauseViewModel>(Defines.UI.GamePause, gamePauseModel);

			var loseModel = CreateGameLoseModel();
			m_loseView = UIViews.Resolve<GameLoseView, IGameLose>(Defines.UI.GameLose, loseModel);

			m_gameView.Show();
			m_gameView.gold.Show();

			yield return LoadLevel(progress, m_bundle.levelDef.scene);

			yield return base.LoadInternal(progress, token);
			// If the base load produced no game, the rest of setup is skipped, including
			// callbacks, control mode and the queued queries.
			if (m_game == null) yield break;

			RegisterGameCallbacks();
			SetCharacterProfile();

			// Replays the queries queued during setup, then nulls the list so later queries run
			// directly. The level-start event is sent only here, and it is logged as a restart
			// when the account already holds data for this level.
			Action stopQueriesPending = () =>
			{
				m_pendingQueries.ForEach(a=>a());
				m_pendingQueries = null;
				if (m_account.GetDataForLevel(m_bundle.levelDef.key) == null)
				{
					m_analytics.LevelStart(m_bundle.levelDef.key);
				}
				else
				{
					m_analytics.LevelRestart(m_bundle.levelDef.key);
				}
			};

			// On first play no control mode is stored, so gameplay stays paused until the player
			// picks one in the chooser; the finger tutorial is then switched on.
			if (!PlayerPrefs.HasKey(PREFS_CONTROL_MODE_KEY))
			{
				m_game.SetPaused(GameControl.PauseMask.Gameplay, true);
				router.OpenChooseGameControl()
					.Then(() =>
					{
						m_game.SetPaused(GameControl.PauseMask.Gameplay, false);
						OnControlModeUpdated();
						stopQueriesPending();
						m_gameView.SetTutorialMoveFingerActive(true);
					});
			}
			else
			{
				OnControlModeUpdated();
				stopQueriesPending();
			}

			// Fraction of the two-star time still left. With timeForTwoStars 60 and 15 seconds
			// played it is 45 / 60 = 0.75, and it stays 0 once time passes 60.
			m_gameView.SetTime(()=>
			{
				var twoStarsTime = m_bundle.levelDef.timeForTwoStars;
				var passed = Math.Max(0, twoStarsTime - m_game.time);
				return passed / twoStarsTime;
			});
			
			m_gameView.SetStars(()=>
			{
				return GetCurrentStarsCount();
			});

		}

		/// <summary>
		/// Stars fall with elapsed time using strict comparisons. With thresholds 30 and 60, time
		/// 20 gives 3, time 30 or 45 gives 2, and time 60 or more gives 1.
		/// </summary>
		private int GetCurrentStarsCount()
		{
			return m_game.time < m_bundle.levelDef.timeForThreeStars
				? 3
				: m_game.time < m_bundle.levelDef.timeForTwoStars
					? 2
					: 1;
		}

		protected override void OnDrop()
		{
			base.OnDrop();
			if(m_theme != null )m_theme.Stop();
			// Pending query and chest hide timers are disposed before the views are dropped.
			if(m_queryHideTimer!=null){m_queryHideTimer.Dispose();}
			if(m_chestHideTimer!=null){m_chestHideTimer.Dispose();}
			
			if (m_gameView != null)
			{
				m_gameView.query.Hide();
				m_gameView.chest.Hide();
			}

			m_gameView.HideAndDrop();
			m_gamePauseView.HideAndDrop();
			m_loseView.HideAndDrop();
			m_chestView.HideAndDrop ();
		}

		protected override void OnPause()
		{
			base.OnPause();

			if (m_game != null)
			{
				m_gameView.Hide();
				m_gamePauseView.Hide();
			}
		}

		protected override void OnResume()
		{
			base.OnResume();

			if (m_game != null)
			{
				m_gameView.Show();

				// Returning to this scene opens the pause menu and pauses gameplay, so play does
				// not continue on its own.
				PauseGame(true);
			}
		}

		protected override void OnBack()
		{
			if (m_game != null)
			{
				// Back asks for confirmation only while a game exists; the positive button leaves
				// for the home scene.
				var title = Localization.Localize("QUIT_GAME_TITLE");
				var message = Localization.Localize("QUIT_GAME_MESSAGE");
				var okLabel = Localization.Localize("QUIT_GAME_OK");
				var noLabel = Localization.Localize("QUIT_GAME_NO");

				router.Alert(title, message, true, okLabel, noLabel, AlertMode.Default)
					.Then((button) =>
					{
						if (button == AlertButton.Positive)
						{
							router.OpenHome();
						}
					});
			}
		}

		private void PauseGame(bool showUI = true)
		{
			// Only the shown pause menu is tracked as a screen open.
			if (showUI)
			{
				Locator.Resolve<IAnalytics>().TrackScreenOpen("PauseScreen");
				m_gamePauseView.Show();
			}

			// Only the Gameplay flag is touched, so the Chest, Query and Death holds stay as they
			// are.
			m_game.SetPaused(GameControl.PauseMask.Gameplay, true);
		}

		private void ResumeGame()
		{
			m_gamePauseView.Hide();

			m_game.SetPaused(GameControl.PauseMask.Gameplay, false);
			SetCharacterProfile();
		}

		private void UnlockChest()
		{
			// Without a ready rewarded ad only an information alert is shown; m_lastChestId is
			// kept, so the player can try again from the same panel.
			if (!m_ads.IsChestRewardedReady)
			{
				var title = Localization.Localize("NO_ADS_AVAILABLE_TITLE");
				var message = Localization.Localize("NO_ADS_AVAILABLE_FAST_DESC");
				var ok = Localization.Localize("NO_ADS_AVAILABLE_OK");

				router.Alert(title, message, true, ok, null, AlertMode.Default);
			}
			else
			{
				// Clears the id and cancels the pending close timer, so the Chest pause flag stays
				// set until the reward view closes or the ad is cancelled.
				m_game.UnlockChest(m_lastChestId.Value);

				m_lastChestId = null;
				UpdateTimer(ref m_chestHideTimer, null);
				// Steps run in order: hide the panel, show the ad, log the watch by chest kind,
				// build the award from that kind's drop, credit it, then show the reward view.
				Future.Value()
				      .Then(() => m_gameView.chest.Hide())
				      .Then(() => m_ads.ShowChestRewarded())
				      .Then(() =>
				            {
					            if (m_chestType.value == Chest.Kind.Golden)
						            m_analytics.WatchGoldenChestRewardedAd(m_bundle.levelDef.key);
					            else
						            m_analytics.WatchWoodenChestRewardedAd(m_bundle.levelDef.key);
				            })
				      .Then(() =>
				            {
					            var award = m_chestType.value == Chest.Kind.Golden ? Defines.Drops.GoldenChest : Defines.Drops.WoodenChest;
					            return Future.Value(m_awardBuilder.BuildAward(award));
				            })
				      .Then((award) =>
				            {
					            // Gold and tickets are added to the running totals. Any other
					            // award joins the backpack through Union, which skips an award
					            // equal to one already held.
					            switch (award.type)
					            {
						            case AwardType.Gold:
							            m_totalGold.value += award.amount;
							            break;
						            case AwardType.Ticket:
							            m_totalTicket.value += award.amount;
							            break;
						            default:
							            m_backpack.value = m_backpack.value.Union(new[] {award}).ToArray();
							            break;
					            }

					            // The reward view lists the single awarded item; closing it plays
					            // the gold animation with award.amount from the view's grab point.
					            m_chestView = UIViews.Resolve<ChestView, IChestModel>(Defines.UI.Chest, new ChestModel(new CollectionViewModel(() => new IHasKey[] {CreateItem(award)}, CollectionItemViewResolver.Instance), () =>
					            {
						            // The null check makes the close callback run at most once;
						            // it lifts the Chest pause flag set in OnGameChestOpened, as
						            // the Catch below does when the ad is cancelled.
						            if (m_chestView != null)
						            {
							            m_gameView.gold.Simulate(award.amount, m_chestView.grabPoint, CurrencyPositionType.Legacy);

							            m_chestView.HideAndDrop();
							            m_chestView = null;

							            m_game.SetPaused(GameControl.PauseMask.Chest, false);
						            }
					            }));
					            Locator.Resolve<IAnalytics>().TrackScreenOpen("RewardInRaceScreen");
					            m_chestView.Show();
				            }).Catch<OperationCanceledException>((ex) => m_game.SetPaused(GameControl.PauseMask.Chest, false));
			}
		}

		private IGameChestViewModel CreateChest()
		{
			return new GameChestViewModel(m_chestTitle, () => UnlockChest());
		}

		/// <summary>
		/// Exit and replay both go through ShowBackpackLoseAlert, so a player holding collected
		/// loot must confirm losing it first.
		/// </summary>
		private GamePauseViewModel CreateGamePauseModel()
		{
			return new GamePauseViewModel {backpack = CreateBackpack(), onResume = () => ResumeGame(),

										   onExit = () =>
													{
														ShowBackpackLoseAlert(BackbackLoseType.Quit, () =>
														{
															m_analytics.LevelQuit(m_bundle.levelDef.key);
															m_analytics.TrackScreenOpen("LoadPauseToMainScreen");
															return router.OpenHome();
														});
													},

										   onReplay = () =>
													  {
															ShowBackpackLoseAlert(BackbackLoseType.Replay, () =>
															{
																// A cancelled interstitial is swallowed, so the quit
																// event and the reload of the same level bundle
																// still run.
																return Future.Value()
																	.Then(() => m_ads.ShowGameInterstitial())
																	.Then(() => m_analytics.WatchInterstitialAd("pause_replay"))
		    														.Catch<OperationCanceledException>(ex => { })
																	.WhenComplete(() => m_analytics.LevelQuit(m_bundle.levelDef.key))
																	.WhenComplete(() => router.OpenPlayground(m_bundle));
															});
													  },
											onOptions = () =>
													  {
														  // After a new control mode is chosen, joystick
														  // visibility is updated, and the finger tutorial
														  // returns only in finger mode.
														  router.OpenChooseGameControl()
                                                                .Then(() =>
                                                                {
                                                                    OnControlModeUpdated();
                                                                    if (gameControlMode == GameControlMode.Finger)
                                                                    {
                                                                        m_gameView.SetTutorialMoveFingerActive(true);
                                                                    }
                                                                });
													  }
										 };
		}

		private IGameLose CreateGameLoseModel()
		{
			// The title is the localized level number taken from the bundle.
			return new GameLose(Atom.Func(() => Localization.Localize("GAMERESULT_LEVEL_NUM", "level", m_bundle.levelNum)),
			                    CreateBackpack(),
			                    () =>
			                    {
				                    // The revive happens only after the rewarded ad succeeds: the
				                    // Death flag is lifted and the lose view hidden. An
				                    // InvalidOperationException or a cancellation is swallowed, so
				                    // the lose view stays open.
				                    Future.Value()
				                          .Then(() => m_ads.ShowGameReliveRewarded())
				                          .Then(() =>
				                                {
					                                m_game.Revive();
					                                m_game.SetPaused(GameControl.PauseMask.Death, false);

					                                m_loseView.Hide();
				                                })
				                          .Then(() => m_analytics.WatchGameReliveRewardedAd(m_bundle.levelDef.key))
			                            .Catch<InvalidOperationException>((ex) => { })
				                          .Catch<OperationCanceledException>((ex) => { });
			                    },
			                    () =>
			                    {
				                    // Unlike the pause-menu replay, this path sends no LevelQuit
				                    // event before reloading.
				                    ShowBackpackLoseAlert(BackbackLoseType.Replay, () =>
				                                                                   {
					                                                                   return Future.Value()
					                                                                                .Then(() => m_ads.ShowGameInterstitial())
					                                                                                .Then(() => m_analytics.WatchInterstitialAd("lose_replay"))
					                                                                                .Catch<OperationCanceledException>(ex => { })
					                                                                                .WhenComplete(() => router.OpenPlayground(m_bundle));
				                                                                   });
			                    },
			                    () =>
			                    {
				                    ShowBackpackLoseAlert(BackbackLoseType.Quit, () =>
				                                                                 {
					                                                                 return Future.Value()
					                                                                              .Then(() => m_ads.ShowGameInterstitial())
					                                                                              .Then(() => m_analytics.WatchInterstitialAd("lose_quit"))
					                                                                              .Catch<OperationCanceledException>(ex => { })
					                                                                              .WhenComplete(() => router.OpenHome());
				                                                                 });
			                    });
		}

		private enum BackbackLoseType
		{
			Quit,
			Replay
		}

		private Future ShowBackpackLoseAlert(BackbackLoseType type, Func<Future> callback)
		{
			// With no gold, no tickets and an empty backpack nothing can be lost, so the callback
			// runs at once without an alert.
			if (m_totalGold.value == 0 && m_totalTicket.value == 0 && !m_backpack.value.Any())
				return callback();

			var isReplay = type == BackbackLoseType.Replay;

			// The Replay or Quit type picks one of two sets of localized strings.
			var title = L(isReplay ? "GAMEBACKPACKREPLAY_TITLE" : "GAMEBACKPACKLOSE_TITLE");
			var message = L(isReplay ? "GAMEBACKPACKREPLAY_DESC" : "GAMEBACKPACKLOSE_DESC");
			var okLabel = L(isReplay ? "GAMEBACKPACKREPLAY_OK" : "GAMEBACKPACKLOSE_OK");
			var noLabel = L(isReplay ? "GAMEBACKPACKREPLAY_NO" : "GAMEBACKPACKLOSE_NO");

			// The callback runs only on the positive button; any other answer yields an already
			// completed empty future.
			return router.Alert(title, message, true, okLabel, noLabel, AlertMode.Default)
				.Then((button) =>
				      (button == AlertButton.Positive) ? callback() : Future.Value());
		}

		private IGameViewModel CreateGameModel()
		{
			var chestModel = CreateChest();
			// Each destroyed coin particle adds 1 to the shown gold, capped at the real total.
			// With total 10 and shown 9 it becomes 10 and then stays 10; when the particles stop,
			// the counter jumps straight to the total.
			var gold = new CurrencyModel("gold_pack", m_visibleGold, null)
			{
				onParticleDestroyed = () =>
				{
					m_visibleGold.value = Mathf.Min(m_visibleGold.value + 1, m_totalGold.value);
				},
				onParticlesStop = () =>
				{
					m_visibleGold.value = m_totalGold.value;
				}
			};
			var joystick = CreateJoystick();

			// Both trailing callbacks open the pause menu.
			return new GameViewModel(chestModel,
											  gold,
										      joystick,
		                                      () => m_game.Character.Jump(),
		                                      () => PauseGame(true),
		                                      () => PauseGame(true));
		}

		protected override void OnControlModeUpdated()
		{
			base.OnControlModeUpdated();

			// The joystick is visible only in joystick control mode.
			m_gameView.joystick.SetVisible(gameControlMode == GameControlMode.Joystick);
		}

		protected override void OnGameCoinsAdded(int coins, Vector3 screenPoint)
		{
			// Coins fly into the counter from the screen point where they were collected.
			m_gameView.gold.Simulate(coins, screenPoint, CurrencyPositionType.ScreenPoint);

			base.OnGameCoinsAdded(coins, screenPoint);
		}

		protected override void OnCharacterGroundedChanged(bool grounded)
		{
			base.OnCharacterGroundedChanged(grounded);

			// Jump is enabled only while grounded, and leaving the ground ends a finger tutorial
			// that is showing.
			m_gameView.SetCanJump(grounded);

			if (!grounded && m_gameView.isTutorialMoveFingerActive)
			{
				m_gameView.SetTutorialMoveFingerActive(false);
			}
		}

		protected override void OnGameDoorOpened()
		{
			base.OnGameDoorOpened();

			var newStarsCount = GetCurrentStarsCount();
			// The cast truncates, so 41.8 seconds counts as 41.
			var newSeconds = (int)m_game.time;

			var oldLevelData = m_account.GetDataForLevel(m_bundle.levelDef.key);
			var wasCompleted = oldLevelData != null;
			var oldStarsCount = oldLevelData != null ? oldLevelData.stars : 0;
			// With no saved data the old best is 0 stars and int.MaxValue seconds, so the new run
			// wins every comparison.
			var oldSeconds = oldLevelData != null ? oldLevelData.seconds : int.MaxValue;
			// The record is rewritten on a first completion, a faster time or more stars, keeping
			// the best of each. Old 2 stars in 50 s plus a new 3 stars in 55 s saves 3 stars and
			// 50 s. The rate hook fires only on such improvements.
			if(oldLevelData == null || newSeconds < oldSeconds || newStarsCount > oldStarsCount)
			{
				m_rateUs.OnNewLevelComplete();
				m_account.SaveDataForLevel(m_bundle.levelDef.key,
			                           new LevelData
			                           {
				                           stars = Math.Max(newStarsCount, oldStarsCount),
				                           seconds = Mathf.Min(newSeconds, oldSeconds)
			                           });
			}

			// The next level in the chapter is unlocked. After the chapter's last level, the next
			// chapter and its first level are unlocked only when the app's unlock mode is
			// automatic.
			var nextLevel = m_levelsRepo.GetNextLevelInChapter(m_bundle.levelDef);
			if (nextLevel != null)
			{
				m_account.AddLevel(nextLevel.key);
			}
			else if (_appSettings.missionMapUnlockMode.IsAutoUnlock())
			{
				var chapter = m_levelsRepo.GetChapter(m_bundle.levelDef);
				var nextChapter = m_levelsRepo.GetNextChapter(chapter);
				if (nextChapter != null)
				{
					m_account.AddChapter(nextChapter.key);
					var firstLevel = nextChapter.levels[0];
					m_account.AddLevel(firstLevel.key);
				}
			}

			var chapterDef = m_levelsRepo.GetChapter(m_bundle.levelDef);
			var prevChapterDef = m_levelsRepo.GetPrevChapter(chapterDef);

			var bundle = new GameResultBundle
			             {
				             levelNum = m_bundle.levelNum,
				             levelDef = m_bundle.levelDef,
				             oldStars = oldStarsCount,
				             newStars = newStarsCount,
				             awards = GetAwards()
			             };

			// On a first completion, each ad is suppressed while the level number is below its
			// threshold. With a threshold of 3, level 2 skips the ad and level 3 does not.
			var needNoGameAd = !wasCompleted;
			bundle.forceNoGameDoubleAd = needNoGameAd && m_bundle.levelNum < _gameSettings.GameDoubleRewardedLevelsRequired;
			bundle.forceNoInterstialAd = needNoGameAd && m_bundle.levelNum < _gameSettings.GameInterstitialLevelsRequired;

			// The result screen opens after a 1 second delay.
			Timer.Delayed(1f, () =>router.OpenGameResult(bundle));

			if (wasCompleted)
			{
				m_analytics.LevelRecompleted(m_bundle.levelDef.key);
			}
			else
			{
				m_analytics.LevelCompleted(m_bundle.levelDef.key);
			}
		}

		protected override void OnGameChestOpened(int id, Chest.Kind type)
		{
			base.OnGameChestOpened(id, type);

			// Gameplay is held on the Chest flag until the panel's delayed close or the reward
			// flow lifts it.
			m_game.SetPaused(GameControl.PauseMask.Chest, true);

			m_lastChestId = id;
			m_chestType.value = type;
			// Reopening within the 1 second close delay cancels the pending hide and leaves the
			// visible panel as it is, instead of showing it again.
			ShowView(m_gameView.chest, ref m_chestHideTimer);
		}

		protected override void OnGameChestClosed(int id, Chest.Kind chestType)
		{
			base.OnGameChestClosed(id, chestType);

			// The panel hides and the Chest flag lifts 1 second after closing; UpdateTimer
			// disposes any earlier timer first, so only the latest close takes effect.
			UpdateTimer(ref m_chestHideTimer, Timer.Delayed(1f, ()=>
			                                                    {
				                                                    m_game.SetPaused(GameControl.PauseMask.Chest, false);
				                                                    m_gameView.chest.Hide();
				                                                    m_chestHideTimer = null;
			                                                    }));
		}

		protected override void OnGameQueryOpened(int id)
		{
			base.OnGameQueryOpened(id);

			// Queued during setup, run directly afterwards. A pending hide timer means the panel
			// is still up, so the timer is cancelled instead of the panel being shown again.
			InvokeGameQuery(()=>
				{
		          m_game.SetPaused(GameControl.PauseMask.Query, true);
			      if (m_queryHideTimer != null)
			      {
				      m_queryHideTimer.Dispose();
				      m_queryHideTimer = null;
			      }
			      else
			      {
				      m_gameView.query.Show(id);
			      }
				});
		}

		protected override void OnGameQueryClosed(int id)
		{
			base.OnGameQueryClosed(id);

			InvokeGameQuery(() =>
				{
		          if (m_queryHideTimer != null) m_queryHideTimer.Dispose();
		          // Hiding waits 1 second; a query opening within that window cancels this timer.
		          m_queryHideTimer = Timer.Delayed(1f, () =>
		                                               {
			                                               m_game.SetPaused(GameControl.PauseMask.Query, false);
			                                               m_gameView.query.Hide();
			                                               m_queryHideTimer = null;
		                                               });
				});
		}

		private void InvokeGameQuery(Action action)
		{
			if (m_pendingQueries == null)
				action();
			else
				m_pendingQueries.Add(action);
		}

		/// <summary>
		/// Disposes the current timer, if any, and stores the replacement, which may be null to
		/// just cancel.
		/// </summary>
		private static void UpdateTimer(ref Timer timer,Timer newTimer)
		{
			if (timer != null)
			{
				timer.Dispose();
			}

			timer = newTimer;

		}

		/// <summary>
		/// A pending closing timer is cancelled and nulled through the ref, which leaves the panel
		/// visible; otherwise the panel is shown.
		/// </summary>
		private static void ShowView(IGameChestView view, ref Timer closingTimer)
		{
			if (closingTimer != null)
			{
				closingTimer.Dispose();
				closingTimer = null;
				return;
			}
			else
			{
				view.Show();
			}
		}

		protected override void OnCharacterDead()
		{
			base.OnCharacterDead();

			// The Death flag holds play until a revive clears it; the lose view appears 2 seconds
			// after death.
			m_game.SetPaused(GameControl.PauseMask.Death, true);

			m_analytics.LevelFail(m_bundle.levelDef.key);
			Timer.Delayed(2f, () => m_loseView.Show());
		}
	}
}
