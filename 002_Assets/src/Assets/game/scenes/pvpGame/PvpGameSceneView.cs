/*
 * Sets up and runs the PvP race screen. It builds the UI model and joystick, finds the scene's
 * control, start and finish objects, spawns the PvP canvas, and hands everything to a
 * PvpGameStateMachine. The machine writes status text and timer values into the shared status
 * atom. Its completion callback turns the finishing place into a reward, leaves the room and opens
 * the result screen. Dropping the scene stops the machine, disconnects and restores collisions
 * between players.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.views.pvpGame;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.model.shared.award;
using Assets.game.views.game;
using DraneTro;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using CodeStage.AntiCheat.ObscuredTypes;
using game.scenes.pvpGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using _GetOverIt.Content._Programmers.Scripts.Character;

namespace Assets.game.scenes.pvpGame
{
    class PvpGameSceneView : SingleViewScene<PvpGameView, IPvpGame>
    {
        private const string PvPUiCanvas = "PvPGameCanvas";
        
        private string currentLevelName => SceneManager.GetActiveScene().name;
        
        private readonly PvpGameBundle _bundle;
        private readonly IAccount _account;
        private readonly IAnalytics _analytics;
        private PvpManager _pvpManager;
        
        private IMutableAtom<string> _status;
        private GameControl _game;
        private PvPRoomData _roomData;

        /// <summary>
        /// The control mode is persisted in PlayerPrefs under "game_control_type" and defaults to
        /// Finger. Setting it saves the value and reapplies it immediately.
        /// </summary>
        private GameControlMode gameControlMode
        {
            get { return (GameControlMode) PlayerPrefs.GetInt("game_control_type", (int) GameControlMode.Finger); }
            set
            {
                PlayerPrefs.SetInt("game_control_type", (int) value);
                UpdateControlMode();
            }
        }
        
        private bool _doorIsOpened = false;
        private Transform _startPoint;
        private FinishPoint _endPoint;

        public PvpGameSceneView(PvpGameBundle bundle, IAccount account, IAnalytics analytics, PvpManager pvpManager)
        {
            _bundle = bundle;
            _account = account;
            _analytics = analytics;
            _pvpManager = pvpManager;
            _status = Atom.Value("Ожидание сервера");
            var gold = Atom.Value(new List<float>());
            var ticket = Atom.Value(0f);
            
            SetHeader(new AppSceneBase.HeaderState
            {
                back = true,
                footer = false,
                gold = false,
                settings = false,
                ticket = false,
            });

            var pvpSettings = _pvpManager.PvPSettings;
            
            // The lambda reads _game only when the joystick moves, so it relies on Initialize
            // having run by then.
            var joystickModel = new GameJoystickViewModel(position => _game.CharacterControls.SetPositionJoystick(position));
            
            PvpGame pvpGameModel = new PvpGame(
                joystickModel,
                _status, 
                gold, 
                ticket);
            
            // The view must exist before Initialize, because UpdateControlMode touches
            // view.joystick.
            this.CreateView(Defines.UI.PvpGame, pvpGameModel);
            
            // Initialize fills _startPoint and _endPoint, so it must run before the room data
            // below captures them.
            Initialize();
            
            var pvpGameCanvasPrefab = Resources.Load<GameObject>(PvPUiCanvas);
            PvPGameCanvas pvpGameCanvas = UnityEngine.Object.Instantiate(pvpGameCanvasPrefab).GetComponent<PvPGameCanvas>();
            CameraFollow cameraFollow = CameraFollow.Default;
            pvpGameCanvas.Initialize(cameraFollow.Camera);

            _roomData = new PvPRoomData
            {
                GameCamera = cameraFollow.Camera,
                PvPUiModel = pvpGameModel,
                PvPGameCanvas = pvpGameCanvas,
                Settings = pvpSettings,
                PvpGameBundle = bundle,
                StartPoint = _startPoint,
                EndPoint = _endPoint
            };
            
            // The two empty actions are the begin and update callbacks; results arrive only
            // through OnGameOver.
            _stateMachine = new PvpGameStateMachine(
                _roomData,
                () => { },
                () => { },
                OnGameOver,
                time =>
                {
                    // The timer calls this once with 0 inside the state machine's constructor,
                    // before _stateMachine is assigned, so the null-conditional is needed there.
                    // Afterwards, values reach the status only during the after-end wait.
                    if (_stateMachine?.IsTimeAfterEnd ?? false)
                    {
                        _status.value = time.ToString();
                    }
                });

            // Listen comes before Start because Start pushes its first status text immediately.
            _stateMachine.Listen(v => _status.value = v);
            
            _stateMachine.Start();
            _analytics.PvpLevelStart(currentLevelName, (int)_account.pvpLevelsStarted.value);
        }
        
        #region Methods: public

        private IPvpStateMachine _stateMachine;

        private void Initialize()
        {
            _game = UnityEngine.Object.FindObjectOfType<GameControl>();
            _game.doorOpened += OnDoorOpened;

            _startPoint = UnityEngine.Object.FindObjectOfType<StartPoint>().transform;
            _endPoint = UnityEngine.Object.FindObjectOfType<FinishPoint>();
            
            UpdateControlMode();
        }

        /// <summary>
        /// Unsubscribes itself so the flag is set only on the first door opening.
        /// </summary>
        private void OnDoorOpened()
        {
            D.Log($"Door is opened");
            _doorIsOpened = true;
            
            _game.doorOpened -= OnDoorOpened;
        }

        protected override void OnDrop()
        {
            // Restores collisions between objects on the Player layer when leaving the scene.
            int collisionIgnoreDisabledLayer =
                UnityEngine.LayerMask.NameToLayer("Player"); 
            UnityEngine.Physics.IgnoreLayerCollision(
                collisionIgnoreDisabledLayer, 
                collisionIgnoreDisabledLayer, 
                false);

            _stateMachine.Stop();
            
            _pvpManager.LeaveRoomAndDisconnect();

            // Removing the handler again is harmless if OnDoorOpened already removed it, since
            // removing a delegate that is not subscribed does nothing.
            _game.doorOpened -= OnDoorOpened;

            base.OnDrop();
        }
        
        protected override void OnBack()
        {
            var title = Localization.Localize("QUIT_GAME_TITLE");
            var message = Localization.Localize("QUIT_GAME_MESSAGE");
            var positive = Localization.Localize("QUIT_GAME_OK");
            var negative = Localization.Localize("QUIT_GAME_NO");

            // Only the positive button leaves to the home screen; any other answer keeps the match
            // running.
            this.router.Alert(title, message, true, positive, negative, AlertMode.Default).Then(button =>
            {
                if (button == AlertButton.Positive)
                {
                    this.router.OpenHome();
                }
            });
        }
        #endregion

        #region Methods: logic
        private void UpdateControlMode()
        {
            _game.CharacterControls.UpdateControlMode(gameControlMode);
            // The joystick is shown only in Joystick mode.
            view.joystick.SetVisible(gameControlMode == GameControlMode.Joystick);
        }

        private void LeavePvPRoom()
        {
            if (_pvpManager.IsConnected)
            {
                Debug.LogFormat("PhotonNetwork.Disconnect");
                _pvpManager.LeaveRoomAndDisconnect();
            }

            // The visit is recorded as one past the started count, so 4 started levels give index
            // 5.
            var levelIndex = (int) _account.pvpLevelsStarted.value + 1;
            
            _account.AddPvPVisit(levelIndex);
            _analytics.PvpLevelQuit(currentLevelName, levelIndex);
        }

        private void OnGameStart()
        {
            _status.value = "";
        }
        
        private void OnGameOver(int position)
        {
            _roomData.PvPGameCanvas.gameObject.SetActive(false);
            
            var modeRewards = _bundle.SelectedMode.ModeRewards;

            // The reward for the exact place is used, otherwise the mode's default. Position 0
            // (never finished) gets the default unless a reward lists place 0.
            var reward = modeRewards.Rewards.FirstOrDefault(x => x.Place == position);

            reward = reward == null ? modeRewards.DefaultReward : reward;

            var rating = reward.Rating;
            var gold = reward.Gold;
                
            PvpGameResultBundle pvpGameResultBundle;
            
            // The bundle is a struct filled field by field. A gold amount of 0 or less yields an
            // empty awards array.
            pvpGameResultBundle.position = position;
            pvpGameResultBundle.rating = rating;
            pvpGameResultBundle.awards = gold > 0 ? new []{AwardDef.NewGoldAward(gold)} : new AwardDef[0];

            // The room is left before the result screen opens.
            LeavePvPRoom();
            
            this.router.OpenPvpGameResult(pvpGameResultBundle);
            _analytics.PvpLevelCompleted(currentLevelName, (int)_account.pvpLevelsStarted.value);
        }

        #endregion
    }
}
