/*
 * Drives the booted app through the single-player level, its result screen, the PvP race and the
 * PvP result. Buttons are tapped by name, and the screen is read as text through app.Show().
 * LevelScene listens for scene loads and builds the start, finish, GameControl and chest system
 * when a Level_ or PvP_ scene arrives. It destroys them all on Dispose, and tests open it in the
 * same using block as the app. Play opens the first level and waits until GameControl is ready,
 * and Boot saves the joystick control mode so that level starts without the first-run choice. Time
 * advances only through app.Run, app.RunUntil and Host.Frame, so every timer assertion is made
 * after one of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using _GetOverIt.Content._Programmers.Scripts.Character;
using Assets.game;
using Assets.game.logic.account;
using Assets.game.logic.energy;
using Assets.game.logic.levelsRepo;
using Assets.game.model.levels;
using Assets.game.model.shared.award;
using Assets.game.scenes.game;
using Assets.game.scenes.pvpChooseMode;
using Assets.game.scenes.pvpGame;
using Assets.game.views.game;
using Assets.game.views.pvpGame;
using DraneTro.Advertisements;
using DraneTro.Async;
using DraneTro.Localization;
using game.scenes.pvpGame;
using GetOverIt.Character;
using Photon.Pun;
using RootMotion.FinalIK;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The level scene, the level result, the PvP race and its result screens, opened from the
/// booted app the way the game opens them. A level is a Unity scene and is not written: when the
/// router loads it, the test creates the root objects such a scene holds (as LevelTests does).
/// </summary>
[Collection("Unity")]
public class GameScenesTests
{

    /// <summary>
    /// The index picks a level from the first chapter.
    /// </summary>
    static LevelDef Level(AppBoot app, int index) { return app.Get<LevelsRepo>().GetChapters()[0].levels[index]; }

    /// <summary>A level scene's root objects, created as one loads.</summary>
    sealed class LevelScene : IDisposable
    {
        /// <summary>
        /// Both fields stay null until a Level_ or PvP_ scene loads.
        /// </summary>
        public GameControl game;
        public FinishPoint finish;

        public LevelScene() { SceneManager.sceneLoaded += OnLoaded; }

        void OnLoaded(Scene scene, LoadSceneMode mode)
        {
            // Menus and result screens load scenes too; those are ignored.
            if (!scene.name.StartsWith("Level_") && !scene.name.StartsWith("PvP_")) return;
            // The player spawns at this start point, as the level test checks at (0, 2, 0).
            D001Tests.UnityScope.Make<StartPoint>("StartPoint", new Vector3(0f, 2f, 0f));
            // The finish sits at x = 40. With the start at x = 0, race progress 0.5 falls at x =
            // 20.
            finish = D001Tests.UnityScope.Make<FinishPoint>("FinishPoint", new Vector3(40f, 10f, 0f));
            game = D001Tests.UnityScope.Make<GameControl>("GameControl");
            // GameControl needs its chest system assigned, as a level scene would provide.
            game.m_chestSystem = D001Tests.UnityScope.Make<ChestSystem>("ChestSystem");
        }

        /// <summary>
        /// Destroys every object through Unity's callbacks, so characters leave the shared
        /// registry before the next test.
        /// </summary>
        public void Dispose()
        {
            // The handler is removed first, so a scene loaded during teardown builds nothing new.
            SceneManager.sceneLoaded -= OnLoaded;
            D001Tests.UnityScope.DestroyAll();
        }
    }

    /// <summary>Opens level 1 the way the level map does and waits until it plays.</summary>
    static GameControl Play(AppBoot app, LevelScene level)
    {
        // The bundle pairs the first level with its number 1, as the level map opens it.
        var opened = app.router.OpenPlayground(new SingleGameBundle(Level(app, 0), 1));
        app.RunUntil(() => opened.isDone);
        // On failure, the current screen dump is the assertion message.
        Assert.False(opened.isFailed, app.Show());
        Assert.True(level.game.ready);
        return level.game;
    }

    /// <summary>Boots with the joystick saved as the control mode, so a level plays without the first-run choice.</summary>
    static AppBoot Boot()
    {
        // The seed writes PlayerPrefs before boot, so the game scene finds a control mode already
        // saved.
        return new AppBoot(seed: () => PlayerPrefs.SetInt(GameScene.PREFS_CONTROL_MODE_KEY, (int)GameControlMode.Joystick));
    }

    [Fact]
    public void Job26_LevelShowsTheHudPausesFromTheMenuAndTheDoorOpensTheResult()
    {
        using (var app = Boot())
        using (var level = new LevelScene())
        {
            var account = app.Get<IAccount>();
            // A weaker earlier record of 1 star makes the later save an improvement: only stars 2
            // and 3 pay.
            account.SaveDataForLevel("level_0_0", new LevelData { stars = 1, seconds = 500 });
            var game = Play(app, level);
            var player = game.Character;
            Assert.Equal(new Vector3(0f, 2f, 0f), player.transform.position);
            Assert.True(player.GetComponent<CharacterView>().IsMyPlayer);
            var hud = Object.FindObjectOfType<GameView>();
            Assert.Equal("SingleGameScene", app.scene.GetType().Name);
            // The HUD starts at three stars with the time slider nearly full.
            Assert.Equal("3", hud.m_stars.text);
            Assert.True(hud.m_joystickView.gameObject.activeSelf);
            Assert.InRange(hud.m_timeSlider.value, 0.9f, 1f);

            // Paused time is not counted, and a gameplay pause stops the hammer.
            app.Tap("Settings");
            Assert.True(game.IsPaused(GameControl.PauseMask.Gameplay));
            Assert.Contains("[GamePause", app.Show());
            var time = game.time;
            // A second of running leaves the game clock unchanged while paused.
            app.Run(1f);
            Assert.Equal(time, game.time);
            Assert.False(player.hammer.enabled);
            app.Tap("Resume");
            Assert.False(game.IsPaused());

            // The door is built by hand with an inactive firework. The trigger is sent by
            // SendMessage, so no physics step is needed.
            var door = new GameObject("Door").AddComponent<Door>();
            door.firework = new GameObject("Firework");
            door.firework.SetActive(false);
            door.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
            // Reaching the door leads to the result screen.
            app.RunUntil(() => app.sceneName == "GameResultScene");
            Assert.True(door.firework.activeSelf);
            // After the finish, the hammer and the IK are off and the animator runs at normal
            // speed.
            Assert.False(player.hammer.enabled);
            Assert.False(player.GetComponentInChildren<FullBodyBipedIK>().enabled);
            Assert.Equal(1f, player.GetComponentInChildren<Animator>().speed);
            // The record becomes 3 stars and a few seconds, and the next level is unlocked. "+50"
            // is stars 2 and 3 (20 + 30), since star 1 was already earned.
            var saved = account.GetDataForLevel("level_0_0");
            Assert.Equal(3, saved.stars);
            Assert.InRange(saved.seconds, 0, 10);
            Assert.Contains("level_0_1", account.levels.value);
            Assert.Contains("\"+50\"", app.Show());
        }
    }

    [Fact]
    public void Job27_LevelResultTakePaysTheNewStarsAndTheBackpackThenGoesHome()
    {
        using (var app = new AppBoot())
        {
            var account = app.Get<IAccount>();
            var gold = account.gold;
            // oldStars 1 and newStars 3 give 20 + 30 = 50 for stars, plus 15 from the backpack:
            // +65 in total.
            app.appRouter.OpenGameResult(new GameResultBundle
            {
                levelNum = 3, levelDef = Level(app, 0), oldStars = 1, newStars = 3,
                awards = new[] { AwardDef.NewGoldAward(15) }
            });
            app.Run(0.5f);
            var shown = app.Show();
            Assert.Contains("\"Level 3\"", shown);
            Assert.Contains("\"+50\"", shown);
            Assert.Contains("\"+65\"", shown);

            app.Tap("Take");
            app.RunUntil(() => app.sceneName == "MainScrollScene");
            // Take pays stars and backpack once: gold + 50 + 15.
            Assert.Equal(gold + 50 + 15, account.gold);
        }
    }

    [Fact]
    public void Job28_TheTrapKillsOnceTheLoseScreenShowsAndReliveResumesAtTheSavedCheckpoint()
    {
        using (var app = Boot())
        using (var level = new LevelScene())
        {
            var game = Play(app, level);
            var player = game.Character;
            var body = player.GetComponent<Collider>();
            // A checkpoint with index 2 is attached to this game, and reaching it reports that
            // index once.
            var checkpoint = LevelTests.MakeCheckpoint(game, 2);
            var saved = new List<int>();
            game.checkpointSaved += saved.Add;
            checkpoint.gameObject.SendMessage("OnTriggerEnter", body);
            Assert.Equal(new[] { 2 }, saved);

            var trap = new GameObject("Trap").AddComponent<Trap>();
            // The trap sends the player to the checkpoint's spawn point.
            trap.spawn = checkpoint.m_spawnPoint;
            var dead = 0;
            game.characterDead += () => dead++;
            // Two entries into the trap cause a single death.
            trap.gameObject.SendMessage("OnTriggerEnter", body);
            trap.gameObject.SendMessage("OnTriggerEnter", body);
            Assert.Equal(1, dead);
            // Death pauses under its own mask and turns off controls, the body collider and the
            // IK.
            Assert.True(game.IsPaused(GameControl.PauseMask.Death));
            Assert.False(game.CharacterControls.enabled || body.enabled);
            Assert.False(player.GetComponentInChildren<FullBodyBipedIK>().enabled);
            // The lose screen is not shown after 1 s, and it appears with "Level 1" by 2.5 s.
            app.Run(1f);
            Assert.DoesNotContain("[GameLose", app.Show());
            app.Run(1.5f);
            Assert.Contains("\"Level 1\"", app.Show());

            // The player is moved away first, so the relive position comes from the checkpoint and
            // not from where the player was.
            player.transform.position = new Vector3(40f, -10f, 0f);
            app.Tap("Relive");
            Assert.False(game.IsPaused());
            Assert.True(game.CharacterControls.enabled && body.enabled);
            // Relive unpauses, turns controls and collider back on, and places the player at the
            // checkpoint's spawn.
            Assert.Equal(new Vector3(20f, 1f, 0f), player.transform.position);
            Assert.DoesNotContain("[GameLose", app.Show());
        }
    }

    [Fact]
    public void Job29_CoinsChestsAndHintsPauseThePlayAndFillTheBackpack()
    {
        using (var app = Boot())
        using (var level = new LevelScene())
        {
            var game = Play(app, level);
            var body = game.Character.GetComponent<Collider>();
            var coin = new GameObject("Coin").AddComponent<Coin>();
            // The body and the hammer reach the coin in the same step: it counts once.
            coin.gameObject.SendMessage("OnTriggerEnter", body);
            coin.gameObject.SendMessage("OnTriggerEnter", game.Character.GetComponentInChildren<HammerController>().GetComponent<Collider>());
            // After one frame the coin is destroyed; Unity's == null is true for destroyed
            // objects.
            Host.Frame();
            Assert.True(coin == null);
            // The HUD counter changes only after the coin's one-second flight.
            app.Run(1f);
            Assert.Equal("1", Object.FindObjectOfType<GameView>().m_goldView.m_amount.text);

            // A chest or a hint pauses the play and shows while the player is in it, and closes a
            // second after the player leaves.
            Action<Component, GameControl.PauseMask, string> enterAndLeave = (trigger, mask, text) =>
            {
                trigger.gameObject.SendMessage("OnTriggerEnter", body);
                Assert.True(game.IsPaused(mask));
                Assert.Contains(text, app.Show());
                trigger.gameObject.SendMessage("OnTriggerExit", body);
                app.Run(1.5f);
                Assert.False(game.IsPaused());
                Assert.DoesNotContain(text, app.Show());
            };
            // The chest is wired by hand as a level scene would provide: its game, id, kind, body
            // and root.
            var chest = new GameObject("Chest").AddComponent<Chest>();
            chest.gameControl = game;
            chest.id = 4;
            chest.cheastType = Chest.Kind.Golden;
            chest.body = chest.GetComponent<Rigidbody>();
            chest.m_root = new GameObject("ChestRoot");
            enterAndLeave(chest, GameControl.PauseMask.Chest, "\"Golden chest\"");
            var query = new GameObject("Query").AddComponent<Query>();
            query.gameControl = game;
            query.id = 2;
            enterAndLeave(query, GameControl.PauseMask.Query, "\"Jump when you stand on the ground.\"");

            // Unlock hides the chest root, and Grab ends the chest pause and closes its screen.
            chest.gameObject.SendMessage("OnTriggerEnter", body);
            app.Tap("Unlock");
            Assert.False(chest.m_root.activeSelf);
            app.Tap("Grab");
            Assert.False(game.IsPaused());
            Assert.DoesNotContain("[Chest", app.Show());
            // A cancelled ad ends the chest's pause too, and pays nothing.
            Advertisement.SetPreRewardedHook(() => Future.Error(new AdCanceledException()));
            chest.gameObject.SendMessage("OnTriggerEnter", body);
            app.Tap("Unlock");
            Assert.False(game.IsPaused());

            // The backpack holds the coin's gold and the chest's award.
            app.Tap("Backpack");
            // Only active entries under the scroll content are counted.
            Assert.Equal(2, Object.FindObjectOfType<GamePauseView>().m_backpackView.scroll.content.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        }
    }

    [Fact]
    public void ALevelWithoutItsGameControlLogsItAndEndsItsLoad()
    {
        using (var app = Boot())
        {
            // No LevelScene is open here, so the loaded level has no GameControl.
            var opened = app.router.OpenPlayground(new SingleGameBundle(Level(app, 0), 1));
            app.RunUntil(() => opened.isDone);
            // The load still ends without failing: the missing object is logged as an error, and
            // no exception is logged.
            Assert.False(opened.isFailed);
            Assert.Contains("Error: GameControl FindObjectOfType is NULL", app.log);
            Assert.DoesNotContain(app.log, l => l.StartsWith("Exception:"));
        }
    }

    [Fact]
    public void Job37_40_PvpPlaygroundPaysTheFeeFillsTheRoomWithBotsRacesAndShowsThePlace()
    {
        using (var app = Boot())
        using (var level = new LevelScene())
        {
            // Energy is read before the race, to check the fee later.
            var energy = app.Get<EnergyLogic>().energy;
            var db = LevelsDb.Load();
            var mode = db.GameModes.First(x => x.GameType == GameType.Race);
            var joins = 0;
            // Counts room joins, so entering the race is shown to join exactly once.
            PvpManager.instance.onJoinRoom += () => joins++;
            var opened = app.router.OpenPvpPlayground(new PvpGameBundle(app.Get<IAccount>(), db.Pvp, mode, db.BotConfiguration, GameType.Race));
            app.RunUntil(() => opened.isDone);
            Assert.Equal("PvpGameSceneView", app.sceneName);
            Assert.Equal(1, joins);
            // No room to join at random: the fallback room for 4, entered as master with the account's name.
            Assert.True(PhotonNetwork.InRoom && PhotonNetwork.IsMasterClient && PhotonNetwork.IsMessageQueueRunning);
            Assert.Equal(4, PhotonNetwork.CurrentRoom.MaxPlayers);
            Assert.Equal(app.Get<IAccount>().userName.value, PhotonNetwork.LocalPlayer.NickName);
            Assert.Equal("PvP_Race_0", SceneManager.GetActiveScene().name);
            // Opening the race takes the mode's energy fee.
            Assert.Equal(energy - mode.EnergyFee, app.Get<EnergyLogic>().energy);
            var race = Object.FindObjectOfType<PvpGameView>().model;
            // While waiting for players, the status shows the localized wait text and the block is
            // active.
            Assert.Equal(Localization.Localize("PVP_PREPARE_WAITPLAYERS"), race.status.value);
            var block = Object.FindObjectOfType<PvpBlock>();
            Assert.True(block.gameObject.activeSelf);

            // 40: bots join while the room waits, until it is full, and run their AI.
            var states = new List<string>();
            // Each status is recorded until the sync object reports Playing, with up to 60 s
            // allowed for bots to fill the room.
            app.RunUntil(() => { states.Add(race.status.value); return PvPSyncObject.Instance && PvPSyncObject.Instance.State == PvPState.Playing; }, 60f);
            // One more frame before counting the characters.
            Host.Frame();
            var bots = CharacterView.CharacterViews.Where(x => x.IsBot).ToList();
            // The room is full at 4: the player and 3 bots. Each bot has active bot controls, is
            // owned locally, has an AI model and a nickname.
            Assert.Equal(4, CharacterView.CharacterViews.Count);
            Assert.Equal(3, bots.Count);
            Assert.All(bots, b => Assert.True(b.CharacterBotControls.IsActive && b.IsMine && b.Model.BotAiModel != null && b.Nickname.Length > 0));
            // The recorded statuses include the countdown's "Start in 1".
            Assert.Contains("Start in 1", states);
            Assert.Equal(5, Object.FindObjectOfType<PvPGameCanvas>().GetComponentsInChildren<MessageView>(true).Length);
            // Once playing, the block is hidden.
            Assert.False(block.gameObject.activeSelf);
            // A timeline pauses the bots until it ends; then each bot's tool follows the points its AI picks.
            MessageBroker.Default.Publish(new TimeLineActivatedMessage());
            Assert.All(bots, b => Assert.True(b.CharacterBotControls.IsPaused));
            MessageBroker.Default.Publish(new TimeLineDeactivatedMessage());
            var hammers = bots.Select(b => b.CharacterController.hammer).ToArray();
            var before = hammers.Select(h => h.Position).ToArray();
            // Waits up to 4 s until every bot's hammer has moved more than 0.1 from where it was.
            app.RunUntil(() => hammers.Select((h, i) => (h.Position - before[i]).magnitude > 0.1f).All(moved => moved), 4f);

            // Progress runs along X from start to finish; a bot reaches the finish first, then the player.
            var player = level.game.Character.GetComponent<CharacterView>();
            // Worked example: x = 20 between start 0 and finish 40 gives the player 0.5, and the
            // bot at the finish shows 1 in the progress list.
            bots[0].transform.position = level.finish.transform.position;
            player.transform.position = new Vector3(20f, 0f, 0f);
            Host.Frame();
            Assert.Equal(0.5f, race.MyProgress.value);
            Assert.Contains(1f, race.Progress.value);
            player.transform.position = level.finish.transform.position;
            app.RunUntil(() => { states.Add(race.status.value); return PvPSyncObject.Instance.FinishedPlayers.Count == 2; });
            // Finish order is kept as view ids: the bot first, then the player.
            Assert.Equal(new[] { bots[0].PhotonView.ViewID, player.PhotonView.ViewID }, PvPSyncObject.Instance.FinishedPlayers);
            // The statuses up to the result scene include the localized race-end text, the state
            // ends at Stop, and the player came second.
            app.RunUntil(() => { states.Add(race.status.value); return app.sceneName == "PvpGameResultScene"; }, 30f);
            Assert.Contains(Localization.Localize("PVP_GAMEACTIVE_END"), states);
            Assert.Equal(PvPState.Stop, PvPSyncObject.Instance.State);
            Assert.Contains("\"2nd place\"", app.Show());
        }
    }

    [Fact]
    public void Job38_PvpRaceStoppedWhileCountingDownNeverBegins()
    {
        using (var app = Boot())
        using (var level = new LevelScene())
        {
            var db = LevelsDb.Load();
            var mode = db.GameModes.First(x => x.GameType == GameType.Race);
            var opened = app.router.OpenPvpPlayground(new PvpGameBundle(app.Get<IAccount>(), db.Pvp, mode, db.BotConfiguration, GameType.Race));
            app.RunUntil(() => opened.isDone);
            // Waits for the countdown state, then runs one more second into it.
            app.RunUntil(() => PvPSyncObject.Instance && PvPSyncObject.Instance.State == PvPState.WaitForStart, 60f);
            app.Run(1f);

            // The Stop that leaving the scene calls; the stand-in's scene load drops the race objects in the same frame.
            var race = (IPvpStateMachine)typeof(PvpGameSceneView).GetField("_stateMachine", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(app.scene);
            // Stop is called while counting down. Fifteen seconds later the race is still in
            // WaitForStart, and the block still covers it.
            race.Stop();
            app.Run(15f);
            Assert.Equal(PvPState.WaitForStart, PvPSyncObject.Instance.State);
            Assert.True(Object.FindObjectOfType<PvpBlock>().gameObject.activeSelf);
        }
    }

    [Fact]
    public void Job39_PvpResultDoubleTakePaysTheGoldTwiceAddsTheRatingAndReturnsToTheModes()
    {
        using (var app = new AppBoot())
        {
            var account = app.Get<IAccount>();
            var gold = account.gold;
            var rating = account.rating;
            // First place with +15 rating and a 50-gold award.
            app.appRouter.OpenPvpGameResult(new PvpGameResultBundle { position = 1, rating = 15, awards = new[] { AwardDef.NewGoldAward(50) } });
            app.Run(0.5f);
            var shown = app.Show();
            Assert.Contains("\"1st place!\"", shown);
            Assert.Contains("\"+15\"", shown);
            Assert.Contains("\"+50\"", shown);

            // A quit tapped while the double's ad (2 s here) still shows changes nothing.
            Advertisement.SetPreRewardedHook(() => Future.Delayed(2f));
            // Double is tapped first, and Quit is tapped while its 2-second ad still runs.
            app.Tap("Double");
            app.Tap("Quit");
            app.RunUntil(() => app.sceneName == "PvpChooseModeScene");
            app.Run(1f);
            // The modes screen is opened once, not once per tap.
            Assert.Single(app.log, l => l == "GameAnalytics design: screen_open:PreRacePvPScreen");
            // The double still pays (50 twice, +100), and the rating is added only once.
            Assert.Equal(gold + 100, account.gold);
            Assert.Equal(rating + 15, account.rating);
        }
    }

    [Fact]
    public void LevelWaitsForTheFirstControlChoiceStarsDropAtEachStarTimeCoinsFlyToTheGoldCounterAndLeavingWithABackpackAsksFirst()
    {
        using (var app = new AppBoot())
        using (var level = new LevelScene())
        {
            // Without Boot no control mode is saved, so the level starts paused under Gameplay
            // until one is chosen.
            var game = Play(app, level);
            var hud = Object.FindObjectOfType<GameView>();
            Assert.True(game.IsPaused(GameControl.PauseMask.Gameplay));
            // Choosing Finger saves it in PlayerPrefs, unpauses, shows the finger hint and hides
            // the joystick.
            app.Tap("Finger");
            Assert.Equal((int)GameControlMode.Finger, PlayerPrefs.GetInt(GameScene.PREFS_CONTROL_MODE_KEY, -1));
            Assert.False(game.IsPaused());
            Assert.True(hud.isTutorialMoveFingerActive);
            Assert.False(hud.m_joystickView.gameObject.activeSelf);

            // Level 1's star times are 30 s and 60 s; reaching one exactly loses the star.
            game.SetPaused(GameControl.PauseMask.Death, true);
            foreach (var step in new[] { Tuple.Create(29.9f, "3"), Tuple.Create(30f, "2"), Tuple.Create(59.9f, "2"), Tuple.Create(60f, "1") })
            {
                // Each step writes the private clock and runs a frame, so the HUD redraws its
                // stars.
                D001Tests.UnityScope.SetField(game, "m_timeSeconds", step.Item1);
                Host.Frame();
                Assert.Equal(step.Item2, hud.m_stars.text);
            }
            // At 60 s the time slider is empty.
            Assert.Equal(0f, hud.m_timeSlider.value);
            game.SetPaused(GameControl.PauseMask.Death, false);

            // Coin gold shows on the counter only after the flight, one second later.
            game.AddCoin(5, Vector3.zero);
            Assert.Equal("0", hud.m_goldView.m_amount.text);
            app.Run(1f);
            Assert.Equal("5", hud.m_goldView.m_amount.text);
            app.Tap("Settings");
            app.Tap("Exit");
            // With gold in the backpack, Exit asks first. Negative keeps the level, and Positive
            // goes home.
            Assert.Contains("Everything in your backpack will be lost.", app.Show());
            app.Tap("Negative");
            Assert.Equal("SingleGameScene", app.scene.GetType().Name);
            app.Tap("Exit");
            app.Tap("Positive");
            app.RunUntil(() => app.sceneName == "MainScrollScene");
        }
    }

    [Fact]
    public void LevelResultFirstClearAtAPromoLevelOffersTheStarterPackAndDoubleTakePaysTheTotalAgain()
    {
        using (var app = new AppBoot())
        {
            var account = app.Get<IAccount>();
            var gold = account.gold;
            // A first clear: oldStars 0 and newStars 2, on a level number that leads to the
            // starter pack.
            app.appRouter.OpenGameResult(new GameResultBundle
            {
                levelNum = 2, levelDef = Level(app, 0), oldStars = 0, newStars = 2,
                awards = new[] { AwardDef.NewGoldAward(15) }
            });
            app.Run(0.5f);
            // DoubleTake ends on the starter pack screen instead of the home screen.
            app.Tap("DoubleTake");
            app.RunUntil(() => app.sceneName == "StarterpackScene");
            // Stars 1 and 2 pay 10 + 20; the double take adds stars and backpack gold once more.
            Assert.Equal(gold + 2 * (30 + 15), account.gold);
        }
    }

    [Fact]
    public void PvpResultTitleFallsBackForOtherPlacesAndQuitPaysOnlyTheAwards()
    {
        using (var app = new AppBoot())
        {
            var account = app.Get<IAccount>();
            var gold = account.gold;
            var rating = account.rating;
            // A seventh place has no title of its own, so the fallback "Not finished" shows, and a
            // negative rating shows with its sign.
            app.appRouter.OpenPvpGameResult(new PvpGameResultBundle { position = 7, rating = -5, awards = new[] { AwardDef.NewGoldAward(30) } });
            app.Run(0.5f);
            var shown = app.Show();
            Assert.Contains("\"Not finished\"", shown);
            Assert.Contains("\"-5\"", shown);

            // Quit pays the award and the rating once: gold + 30 and rating − 5.
            app.Tap("Quit");
            app.RunUntil(() => app.sceneName == "PvpChooseModeScene");
            Assert.Equal(gold + 30, account.gold);
            Assert.Equal(rating - 5, account.rating);
        }
    }
}
