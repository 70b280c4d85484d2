/*
 * Drives one PvP match through the states held by the shared networked PvPSyncObject: waiting for
 * enough players, a countdown, the race itself, and a post-race wait before reporting the local
 * player's finishing place. Start stops the scene's traps, closes the start barrier and launches
 * the UpdatePvPGame coroutine. That coroutine waits for the sync object to exist and then
 * dispatches on its state every frame. A single PvpTimer is restarted for each phase, and its
 * Complete flag ends the countdown and post-race stages. Listen must be called before Start, since
 * status text is pushed through the stored callback without a null check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using _GetOverIt.Content._Programmers.Scripts.Character;
using GetOverIt.Trap;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using DraneTro.Async;
using DraneTro.Localization;
using ExitGames.Client.Photon;
using game.scenes.pvpGame;

namespace Assets.game.scenes.pvpGame
{
	public class PvpGameStateMachine: IPvpStateMachine
	{
		/// <summary>
		/// Set once the race phase ends. The owner reads it to tell the post-race countdown apart
		/// from earlier timer ticks.
		/// </summary>
		public bool IsTimeAfterEnd { get; private set; } = false;
		
		#region Properties

		#endregion
		
		#region Fields

		private readonly PvPSettings _settings;
		private readonly PvPRoomData _pvpRoomData;
		private readonly Action _onBegin;
		private readonly Action _onUpdate;
		private readonly Action<int> _onComplete;
		private readonly PvpTimer _timer;
		private PvpBlock _pvpBlock;
		private bool _running;

		/// <summary>
		/// Filled in Start. The traps are stopped there and started again only when racing begins.
		/// </summary>
		private readonly List<TrapAnimated> _traps = new List<TrapAnimated>();

		private readonly PvPBotState _botState;
		#endregion

		#region Constructors: public

		public PvpGameStateMachine(
			PvPRoomData pvpRoomData,
			Action onBegin, 
			Action onUpdate, 
			Action<int> onComplete,
			Action<int> onTimer)
		{
			_pvpRoomData = pvpRoomData;
			_settings = pvpRoomData.Settings;
			_onBegin = onBegin;
			_onUpdate = onUpdate;
			_onComplete = onComplete;
			_timer = new PvpTimer(onTimer);
			_botState = new PvPBotState(pvpRoomData);
		}
		
		#endregion
		
		#region Methods: public

		private float _hideStatusOnPlayAfter = 1f;
		private Action<string> _setState;

		private PvPSyncObject _pvpSyncObject;

		public void Listen(Action<string> setState)
		{
			_setState = setState;
		}

		private void Unlisten()
		{
			_setState = null;
		}

		public void Start()
		{
			_traps.AddRange(UnityEngine.Object.FindObjectsOfType<TrapAnimated>());
			_traps.ForEach(x => x.Stop());
			
			_setState(Localization.Localize("PVP_PREPARE_WAITPLAYERS"));
			_running = true;
			_pvpBlock = PvpBlock.Load();
			_pvpBlock.Close();

			this.PhotonMasterAction(() =>
			{
				PhotonNetwork.InstantiateSceneObject(
					"pvp/PvPSyncObject", Vector3.zero, Quaternion.identity, 0, null);
			});
			
			this.PhotonMasterAction(() =>
			{
				PvPSyncObject.Instance.SetState(PvPState.WaitForPlayers);
			});

			// The coroutine runs on the local player's component, so it is bound to that object's
			// lifetime.
			_pvpRoomData.Player.StartCoroutine(UpdatePvPGame());
		}

		private IEnumerator UpdatePvPGame()
		{
			// The sync object is created through PhotonMasterAction and may appear later, so each
			// client polls until PvPSyncObject.Instance exists before reading its state.
			while (!PvPSyncObject.Instance)
			{
				yield return null;
			}
	
			_pvpSyncObject = PvPSyncObject.Instance;
			_pvpSyncObject.Initialize(_pvpRoomData);
			
			while (_running)
			{
				switch (_pvpSyncObject.State)
				{
					case PvPState.WaitForPlayers:
						yield return WaitForPlayers();
						break;
					case PvPState.WaitForStart:
						// Remaining time subtracts the time already spent in the state, so a late
						// joiner stays in step: with TimeWaitForOther 10 and 4 seconds elapsed,
						// the timer starts at 6.
						_timer.Start(_settings.TimeWaitForOther - _pvpSyncObject.TimeSinceState);
						yield return WaitForStart();
						break;
					case PvPState.Playing:
						_timer.Start(_settings.TimeWaitForPlaying - _pvpSyncObject.TimeSinceState);
						// Playing and End run back to back in one iteration. IsTimeAfterEnd flips
						// between them so the timer callback can recognise the TimeWaitAfterEnd
						// countdown.
						yield return Playing(); 
						IsTimeAfterEnd = true;
						_timer.Start(_settings.TimeWaitAfterEnd);
						yield return End();
						break;
					case PvPState.Stop:
						_running = false;
						yield break;
					// A sync object still in Initialize is moved on to WaitForPlayers, which is
					// handled on the next pass.
					case PvPState.Initialize:
							_pvpSyncObject.SetState(PvPState.WaitForPlayers);
						break;
				}
				yield return null;
			}
		}

		/// <summary>
		/// Clears the running flag so every waiting loop exits at its next check, and halts
		/// coroutines on the barrier object.
		/// </summary>
		public void Stop()
		{
			_running = false;
			_pvpBlock?.StopAllCoroutines();
		}

		#endregion

		#region Methods: Logic

		/// <summary>
		/// Called every frame while waiting. It refreshes bots through PhotonMasterAction and
		/// attaches a nickname label for every character view on the canvas.
		/// </summary>
		private void UpdatePlayers()
		{
			this.PhotonMasterAction(() => _botState.UpdateBots());
			
			var players = CharacterView.CharacterViews;
			foreach (var player in players)
			{
				_pvpRoomData.PvPGameCanvas.AddPlayerNickName(player.transform ,player.Nickname);
			}
		}

		private IEnumerator WaitForPlayers()
		{
			// Polls each frame until the room holds MinPlayersCount players (2 by default). A Stop
			// during the wait exits without advancing the state.
			while (_running && _pvpRoomData.AllPlayersCount < _settings.MinPlayersCount)
			{
				UpdatePlayers(); 
				yield return null;
			}
			if (!_running) yield break;

			Send(1);
			
			_setState(Localization.Localize("PVP_PREPARE_COUNTING"));
			_pvpSyncObject.SetState(PvPState.WaitForStart);
		}

		/// <summary>
		/// Raises Photon event code 0 reliably with a one-byte payload. The values are 1 once
		/// enough players are present, 2 when the race begins and 3 when it ends.
		/// </summary>
		private void Send(byte value)
		{
			var contentData = new[] { value };
			PhotonNetwork.RaiseEvent(
				(byte)0, 
				contentData, 
				RaiseEventOptions.Default, 
				SendOptions.SendReliable);
		}

		private IEnumerator WaitForStart()
		{
			while (_pvpSyncObject.State == PvPState.WaitForStart)
			{
				yield return null;
				// Checked right after the yield so a Stop during the frame ends the countdown
				// before anything else runs.
				if (!_running) yield break;

				if (_pvpSyncObject.RoomTime > _settings.TimeToCloseRoom)
				{
					this.PhotonMasterAction(() => PhotonNetwork.CurrentRoom.IsOpen = false);
				}
				
				UpdatePlayers();
				
				if (!_timer.Complete)
				{
					// Countdown text appears only in the last TimeBeforeBattle seconds. With the
					// default 3, a timer at 2.6 shows 3, and one at 0.4 rounds to 0 and shows the
					// play text instead.
					if (_timer.TimeValue < _settings.TimeBeforeBattle)
					{
						var time = Mathf.RoundToInt(_timer.TimeValue);
						var text = time == 0
							? Localization.Localize("PVP_GAMEACTIVE_PLAY")
							: Localization.Localize("PVP_GAMEACTIVE_COUNTER", "counter", time);
						
						_setState(text);
					}
				}
				else
				{
					// Once the timer completes, the race begins: the start notifications fire, the
					// room is closed and the sync state moves to Playing.
					Send(2);
					
					_onBegin();
					
					this.PhotonMasterAction(() => PhotonNetwork.CurrentRoom.IsOpen = false);

					_setState(Localization.Localize("PVP_GAMEACTIVE_PLAY"));
					_pvpSyncObject.SetState(PvPState.Playing);
					yield break;
				}
			}
		}
		
		private void UpdateGameState()
		{
			UpdateUiModel();

			// Status text is cleared on every frame once more than one second has passed in the
			// Playing state.
			if (_pvpSyncObject.TimeSinceState > _hideStatusOnPlayAfter)
			{
				_setState("");
			}
			
			_onUpdate();
		}
		
		private void UpdateUiModel()
		{
			var pvpUiModel = _pvpRoomData.PvPUiModel;
			
			// The other players' progress list is rebuilt from scratch each frame; the local
			// player's value goes to MyProgress instead.
			pvpUiModel.Progress.value.Clear();

			var players = CharacterView.CharacterViews;
			foreach (var player in players)
			{
				if (player == _pvpRoomData.Player)
				{
					pvpUiModel.MyProgress.Set(GetPlayerProgress(player));
					continue;
				}

				pvpUiModel.Progress.value.Add(GetPlayerProgress(player));
			}
		}
		
		/// <summary>
		/// Horizontal progress between the start and end points, clamped to 0..1 by InverseLerp:
		/// start x 0, end x 100 and a player at x 25 give 0.25. A null player is treated as x = 0.
		/// </summary>
		private float GetPlayerProgress(CharacterView player)
		{
			var start = _pvpRoomData.StartPoint.position;
			var end = _pvpRoomData.EndPoint.transform.position;
		
			var positionX = player == null ? 0 : player.transform.position.x;
		
			return Mathf.InverseLerp(start.x, end.x, positionX);
		}

		/// <summary>
		/// The race continues until the phase timer runs out or the local player's view id appears
		/// in the sync object's FinishedPlayers list.
		/// </summary>
		private bool IsGameInProgress()
		{
			if(_timer.Complete)
				return false;
			
			var finish = _pvpRoomData.EndPoint;
			var myViewId = _pvpRoomData.Player.PhotonView.ViewID;
			//находим, если ли этот плеер в конечной 

			var finishedPlayers = PvPSyncObject.Instance.FinishedPlayers;

			if (finishedPlayers.Contains(myViewId))
			{
				Debug.LogFormat("IM FINISHED [{0}]", _pvpRoomData.Player.PhotonView.Owner.NickName);
				return false;
			}
			
			return true;
		}
		
		
		
		private IEnumerator Playing()
		{
			// Traps resume and the barrier opens only here, when racing starts.
			_traps.ForEach(x => x.Play());
			_pvpBlock.Open();
			_setState("");
			
			while (_running && IsGameInProgress())
			{
				UpdateGameState();
				yield return null;
			}
			
			Send(3);
			
			_setState(Localization.Localize("PVP_GAMEACTIVE_END"));
		}

		private IEnumerator End()
		{
			var player = _pvpRoomData.Player;
			player.SetState(false);
			
			while (_running && !_timer.Complete)
			{
				yield return null;
			}
			if (!_running) yield break;
			Unlisten();

			var endPoint = _pvpRoomData.EndPoint;
			
			var viewId = _pvpRoomData.Player.PhotonView.ViewID;

			// The finishing place is the 1-based position in FinishedPlayers, so the second to
			// finish gets 2. A player not in the list gets IndexOf -1 plus 1, which is 0.
			var localPlayerWinnerIndex = PvPSyncObject.Instance.FinishedPlayers.IndexOf(viewId)+1;
			
			D.LogFormat("Local player Winner Index : {0}", localPlayerWinnerIndex);
			
			_onComplete?.Invoke(localPlayerWinnerIndex);

			// After the place is reported, the timer stops refreshing and the shared state moves
			// to Stop, which also ends the outer loop.
			_timer.Destroy();
			_pvpSyncObject.SetState(PvPState.Stop);
			Stop();
		}

		#endregion
	}

	/// <summary>
	/// Inspector-tunable match settings. The timer values are seconds and are fed directly into
	/// PvpTimer.
	/// </summary>
	[Serializable]
	public class PvPSettings
	{
		[Tooltip("Milliseconds before client disconnected")]
		public int DisconnectTimeout = 20000;
		
		[Header("Players")]
		public byte MinPlayersCount = 2;
		public byte MaxPlayersCount = 4;

		[Header("Timer")]
		public int TimeWaitForOther = 10;
		public int TimeWaitAfterEnd = 5;
		public int TimeWaitForPlaying = 300;
		public int TimeToCloseRoom = 120; // после этого времени игра станет закрытой для всех остальных игроков
		public int TimeBeforeBattle = 3; // обратный отсчёт перед началом PVP

		public float EndPointWinDistance = 3f;

		public string SyncObjectPath = "pvp/PvPSyncObject";
	}
}
