using System;
using System.Collections.Generic;
using System.Linq;
using _GetOverIt.Content._Programmers.Scripts.Character;
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using Assets.game;
using Assets.game.scenes.pvpChooseMode;
using Assets.game.scenes.pvpGame;
using Assets.game.views.game;
using Assets.game.views.pvpGame;
using D001Tests;
using DraneTro.Async;
using DraneTro.Localization;
using game.scenes.pvpGame;
using game.scenes.pvpGame.PvPEvents;
using GetOverIt.Character;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Races over the Photon loopback stand-in. A race level is a Unity scene and is not written, so
/// the tests build the root objects such a scene holds from the real classes; moving a character
/// to the finish stands in for its climb.
/// </summary>
[Collection("Unity")]
public class PvpTests
{
    static void RunUntil(Func<bool> done, float seconds)
    {
        for (var frame = 0; frame < seconds * 60f && !done(); frame++) Host.Frame();
        Assert.True(done());
    }


    [Fact]
    public void Job36_40_RaceAgainstBotsFromMatchmakingToThePlace()
    {
        using (var world = new GameWorld())
        {
            try
            {
                // 36/37: connect, matchmake in the mode's lobby and load its level, as PvpGameScene does.
                var pvp = PvpManager.instance;
                var db = LevelsDb.Load();
                var mode = db.GameModes.First(x => x.GameType == GameType.Race);
                var bundle = new PvpGameBundle(world.account, db.Pvp, mode, db.BotConfiguration, GameType.Race);
                Assert.True(pvp.Connect(false));
                RunUntil(() => pvp.IsConnectedToMaster, 1f);
                CharacterModel.WriteProperties(pvp.Player);
                Assert.True(pvp.JoinOrCreateRandomRoom(bundle.Type.ToString()));
                RunUntil(() => pvp.InRoom, 1f);
                // No room to join at random: the fallback room for 4, entered as master with the account's name.
                Assert.Equal(4, PhotonNetwork.CurrentRoom.MaxPlayers);
                Assert.True(PhotonNetwork.IsMasterClient);
                Assert.Equal(world.account.userName.value, PhotonNetwork.LocalPlayer.NickName);
                Assert.False(PhotonNetwork.IsMessageQueueRunning);
                PhotonNetwork.LoadLevel(bundle.SelectedLevel.Level);
                RunUntil(() => PhotonNetwork.LevelLoadingProgress >= 1f, 1f);
                Assert.Equal("PvP_Race_0", SceneManager.GetActiveScene().name);
                PhotonNetwork.IsMessageQueueRunning = true;

                // The level's root objects; GameControl spawns the player.
                var start = UnityScope.Make<StartPoint>("StartPoint");
                var finish = UnityScope.Make<FinishPoint>("FinishPoint", new Vector3(40f, 10f, 0f));
                var game = UnityScope.Make<GameControl>("GameControl");
                game.m_chestSystem = UnityScope.Make<ChestSystem>("ChestSystem");
                RunUntil(() => game.ready, 1f);

                // 38: the race, built the way PvpGameSceneView builds it.
                var canvas = Object.Instantiate(Resources.Load<GameObject>("PvPGameCanvas")).GetComponent<PvPGameCanvas>();
                canvas.Initialize(CameraFollow.Default.Camera);
                var myProgress = Atom.Value(0f);
                var room = new PvPRoomData
                {
                    GameCamera = CameraFollow.Default.Camera,
                    PvPUiModel = new PvpGame(new GameJoystickViewModel(v => { }), Atom.Value(""), Atom.Value(new List<float>()), myProgress),
                    PvPGameCanvas = canvas,
                    Settings = pvp.PvPSettings,
                    PvpGameBundle = bundle,
                    StartPoint = start.transform,
                    EndPoint = finish
                };
                var states = new List<string>();
                var place = -1;
                var race = new PvpGameStateMachine(room, () => { }, () => { }, p => place = p, t => { });
                race.Listen(states.Add);
                race.Start();
                var block = Object.FindObjectOfType<PvpBlock>();
                Assert.True(block.gameObject.activeSelf);
                Assert.Equal(Localization.Localize("PVP_PREPARE_WAITPLAYERS"), states[0]);

                // 40: bots join while the room waits, until it is full, and run their AI.
                RunUntil(() => PvPSyncObject.Instance.State == PvPState.Playing, 20f);
                Host.Frame();
                Assert.Equal(4, room.AllPlayersCount);
                Assert.Equal(3, room.Bots.Count);
                Assert.All(room.Bots, b => Assert.True(b.CharacterBotControls.IsActive && b.IsMine && b.Model.BotAiModel != null && b.Nickname.Length > 0));
                Assert.Contains("Start in 1", states);
                Assert.Equal(5, canvas.GetComponentsInChildren<MessageView>(true).Length);
                Assert.False(block.gameObject.activeSelf);

                // Progress runs along X from start to finish; a bot reaches the finish first, then the player.
                room.Bots[0].transform.position = finish.transform.position;
                room.Player.transform.position = new Vector3(20f, 0f, 0f);
                Host.Frame();
                Assert.Equal(0.5f, myProgress.value);
                Assert.Contains(1f, room.PvPUiModel.Progress.value);
                room.Player.transform.position = finish.transform.position;
                RunUntil(() => place >= 0, 10f);
                Assert.Equal(2, place);
                Assert.Equal(new[] { room.Bots[0].PhotonView.ViewID, room.Player.PhotonView.ViewID }, PvPSyncObject.Instance.FinishedPlayers);
                Assert.Equal(PvPState.Stop, PvPSyncObject.Instance.State);
                Assert.Contains(Localization.Localize("PVP_GAMEACTIVE_END"), states);
            }
            finally
            {
                UnityScope.DestroyAll();
            }
        }
    }

    [Fact]
    public void Job58_PhotonLoadTestJoinsItsRoom()
    {
        using (new UnityScope())
        {
            var log = new List<string>();
            Application.LogCallback onLog = (message, trace, type) => log.Add(message);
            Application.logMessageReceived += onLog;
            try
            {
                UnityScope.Make<Tests.PhotonLoadTest.PhotonTest>("PhotonTest");
                RunUntil(() => log.Contains("CONNECTED to ROOM"), 1f);
                Assert.Equal(SystemInfo.deviceUniqueIdentifier, PhotonNetwork.CurrentRoom.Name);
                Assert.Equal(8, PhotonNetwork.CurrentRoom.MaxPlayers);
            }
            finally
            {
                Application.logMessageReceived -= onLog;
            }
        }
    }
}
