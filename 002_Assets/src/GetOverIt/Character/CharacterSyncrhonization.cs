/*
 * Networks one character through Photon. The hammer position goes through the serialize stream,
 * and nickname, skin and bot parameters go as reliable events sent to the other players and added
 * to the room cache. Incoming events reach OnEvent while the component is enabled and are applied
 * only if their ViewId matches this view. On the reading side, the first stream update snaps the
 * hammer target, and Update then keeps refining it. When the master client changes, a character
 * whose last bot data was active is handed to the new master and its bot controls are started.
 */
using System;
using System.Linq;
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using _GetOverIt.Content._Programmers.Scripts.Character;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using CharacterController = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController;
using CharacterModel = _GetOverIt.Content._Programmers.Scripts.Character.CharacterModel;
using CharacterProfile = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterProfile;
using CharacterSkin = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterSkin;

namespace GetOverIt.Character
{
    public class CharacterSyncrhonization : MonoBehaviourPunCallbacks, IPunObservable, IOnEventCallback
    {
        private const byte SkinChangedEvent = (byte) game.scenes.pvpGame.PvPEventCodes.CharacterSkinChangedEvent;
        private const byte NicknameEvent = (byte) game.scenes.pvpGame.PvPEventCodes.CharacterNicknameChanged;
        private const byte BotModelEvent = (byte) game.scenes.pvpGame.PvPEventCodes.CharacterBotParametersChanaged;

        private const string BodyKey = "c";
        private const string WeaponKey = "h";
        private const string BoxKey = "b";
        private const string DefaultItem = "basic";

        [SerializeField]
        private PhotonTransformViewPositionModel _positionModel;

        [SerializeField] private PhotonTransformViewPositionModel _hammerModel;

        [SerializeField] private CharacterView _view;

        private PhotonHammerPositionControl _hammerControl;

        /// <summary>
        /// Set on the first stream read. Until then, Update does not touch the hammer target.
        /// </summary>
        private bool _receivedNetworkUpdate;

        /// <summary>
        /// Ensures only the first received update snaps the hammer target directly.
        /// </summary>
        private bool _firstTake = true;

        private bool _skinInitialized;

        private HammerController _hammer;

        private PvPRoomData _room;

        private string _nickName;

        /// <summary>
        /// Starts with default values, which OnBotDataEvent replaces when a matching bot event
        /// arrives. Only IsActive and BotAiId are read here.
        /// </summary>
        private game.scenes.pvpGame.PvPEvents.PvPBotModelEventData _botData =
            new game.scenes.pvpGame.PvPEvents.PvPBotModelEventData();

        /// <summary>
        /// Only characters whose latest bot data is active are taken over. The bot model is looked
        /// up by BotAiId in the room's bot configuration and becomes null when no id matches. The
        /// bot flags are set before Activate so that ValidateState can pass.
        /// </summary>
        public override void OnMasterClientSwitched(Player newMasterClient)
        {
            if (!_botData.IsActive)
            {
                return;
            }

            photonView.TransferOwnership(newMasterClient);
            _view.Model.IsBot = true;
            _view.Model.IsBotActive = true;

            var botConfiguration = game.scenes.pvpGame.PvPSyncObject.Instance.Room.PvpGameBundle.BotConfiguration;
            var bot = botConfiguration.BotsAi.FirstOrDefault(x => x.Id == _botData.BotAiId);
            _view.Model.BotAiModel = bot;

            _view.CharacterBotControls.Activate();
            Debug.Log("OnMasterClientSwitched ACTIVATE BOT");

            base.OnMasterClientSwitched(newMasterClient);
        }

        /// <summary>
        /// Exceptions are logged here, so a sync failure does not propagate out of Photon's
        /// serialize callback.
        /// </summary>
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            try
            {
                SyncCharacterPositions(stream, info);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat("CHARACTER SYNC EXCEPTION : {0}", e);
            }
        }

        /// <summary>
        /// Events whose payload is not an object array are dropped before the code is examined.
        /// Unknown codes fall through the switch and are ignored.
        /// </summary>
        public void OnEvent(EventData photonEvent)
        {
            var eventData = photonEvent.CustomData as object[];
            if (eventData == null)
            {
                return;
            }

            switch (photonEvent.Code)
            {
                case NicknameEvent:
                {
                    var data = new game.scenes.pvpGame.PvPEvents.PvPNicknameChangedEventData().FromEventData(eventData);
                    OnNicknameEvent(data);
                }
                    break;

                case SkinChangedEvent:
                {
                    var data = new game.scenes.pvpGame.PvPEvents.PvPSkinChangedEventData().FromEventData(eventData);
                    OnSkinEvent(data);
                }
                    break;

                case BotModelEvent:
                {
                    var data = new game.scenes.pvpGame.PvPEvents.PvPBotModelEventData().FromEventData(eventData);
                    OnBotDataEvent(data);
                }
                    break;
            }
        }

        /// <summary>
        /// Events are raised for the whole room, so each handler checks the ViewId and keeps only
        /// data meant for this view.
        /// </summary>
        private void OnBotDataEvent(game.scenes.pvpGame.PvPEvents.PvPBotModelEventData botData)
        {
            if (photonView.ViewID != botData.ViewId)
            {
                return;
            }

            _botData = botData;
        }

        private void OnNicknameEvent(game.scenes.pvpGame.PvPEvents.PvPNicknameChangedEventData eventData)
        {
            Debug.LogFormat("OnNicknameEvent Value {0} {1}", eventData.ViewId, eventData.Nickname);
            if (photonView.ViewID != eventData.ViewId)
            {
                return;
            }

            // Storing the received name lets SyncNickName compare against it. The owner then only
            // resends when its own name differs.
            _nickName = eventData.Nickname;
            _view.SetNickname(_nickName);
        }

        private void OnSkinEvent(game.scenes.pvpGame.PvPEvents.PvPSkinChangedEventData eventData)
        {
            if (eventData.ViewId != photonView.ViewID)
            {
                return;
            }

            var profile = new CharacterProfile();

            // SkinTypes and SkinItems are parallel lists paired by index. SendSkinEvent fills them
            // in lockstep.
            for (var i = 0; i < eventData.SkinItems.Count; i++)
            {
                var skinType = eventData.SkinTypes[i];
                var skin = eventData.SkinItems[i];

                profile.SetSkin(skinType, skin);
            }

            _view.SetSkin(profile);
        }

        private void SyncCharacterPositions(PhotonStream stream, PhotonMessageInfo info)
        {
            // The same call writes the local hammer position when sending and reads the remote one
            // when receiving.
            _hammerControl.OnPhotonSerializeView(_hammer.Position, stream, info);

            if (!stream.IsWriting)
            {
                _receivedNetworkUpdate = true;

                if (_firstTake)
                {
                    _firstTake = false;
                    // Jumps straight to the first network position instead of moving from the
                    // local starting value.
                    if (_hammerModel.SynchronizeEnabled)
                    {
                        _hammer.Target =
                            _hammerControl.GetNetworkPosition();
                    }
                }
            }
        }

        /// <summary>
        /// Only the owner announces bot parameters. BotAiId is -1 when there is no bot model, and
        /// IsActive requires both a model and the active flag. Because the event is cached in the
        /// room, players who join later also receive it.
        /// </summary>
        private void SyncBotValue()
        {
            if (!_view.IsMine)
            {
                return;
            }

            var botModel = _view.Model.BotAiModel;
            var data = new game.scenes.pvpGame.PvPEvents.PvPBotModelEventData
            {
                ViewId = photonView.ViewID,
                BotAiId = botModel == null ? -1 : botModel.Id,
                IsActive = botModel != null && _view.Model.IsBotActive
            };

            PhotonNetwork.RaiseEvent(BotModelEvent, data.ToEventData(), new RaiseEventOptions()
            {
                Receivers = ReceiverGroup.Others,
                CachingOption = EventCaching.AddToRoomCache
            }, SendOptions.SendReliable);
        }

        /// <summary>
        /// Runs every frame from Update, but sends only when the name differs from the last one
        /// sent or received. Bots use the view's nickname, and players use the Photon owner's name.
        /// </summary>
        private void SyncNickName()
        {
            if (!_view.IsMine)
            {
                return;
            }

            var actualNickName = _view.IsBot ? _view.Nickname : photonView.Owner.NickName;
            if (actualNickName == _nickName)
            {
                return;
            }

            var target = photonView.Owner == null
                ? PhotonNetwork.LocalPlayer
                : photonView.Owner;

            var data = new game.scenes.pvpGame.PvPEvents.PvPNicknameChangedEventData
            {
                Nickname = actualNickName,
                UserId = target.UserId,
                ViewId = photonView.ViewID
            };

            var result = PhotonNetwork.RaiseEvent(NicknameEvent, data.ToEventData(), new RaiseEventOptions()
            {
                Receivers = ReceiverGroup.Others,
                CachingOption = EventCaching.AddToRoomCache
            }, SendOptions.SendReliable);

            // _nickName is updated only after RaiseEvent succeeds, so a failed send is attempted
            // again next frame.
            if (!result)
            {
                return;
            }

            _nickName = actualNickName;

            _view.SetNickname(_nickName);
        }

        /// <summary>
        /// Runs for the owner and at most once after a successful send. Bots broadcast the skins
        /// already on their controller. Players first apply the body, weapon and box items from the
        /// owner's custom values, using "basic" when one is missing, and then broadcast.
        /// </summary>
        private void InitializeSkins()
        {
            if (!_view.IsMine || _skinInitialized)
            {
                return;
            }

            var model = _view.Model;
            if (model.IsBot)
            {
                _skinInitialized = SendSkinEvent();
                return;
            }

            var owner = _view.PhotonView.Owner;

            var bodyValue = owner.GetValue(BodyKey, DefaultItem);
            var weaponValue = owner.GetValue(WeaponKey, DefaultItem);
            var boxValue = owner.GetValue(BoxKey, DefaultItem);

            var profile = new CharacterProfile();
            profile.SetSkin(SkinType.Body, bodyValue);
            profile.SetSkin(SkinType.Weapon, weaponValue);
            profile.SetSkin(SkinType.Box, boxValue);

            _view.SetSkin(profile);
            _skinInitialized = SendSkinEvent();
        }

        /// <summary>
        /// Builds one entry per type in CharacterProfile.SkinTypes. A type with no active item, or
        /// with an item missing its asset, is sent as "basic". Returns whether Photon accepted the
        /// event.
        /// </summary>
        private bool SendSkinEvent()
        {
            var items = _view.CharacterController.ActiveSkinItems;

            var eventData = new game.scenes.pvpGame.PvPEvents.PvPSkinChangedEventData
            {
                ViewId = photonView.ViewID
            };

            foreach (var value in CharacterProfile.SkinTypes)
            {
                var skinItem = items.FirstOrDefault(x => x.SkinType == value);
                var item = skinItem == null || skinItem.Item == null
                    ? DefaultItem 
                    : skinItem.Item.name;

                eventData.SkinTypes.Add(value);
                eventData.SkinItems.Add(item);
            }

            return PhotonNetwork.RaiseEvent(SkinChangedEvent, eventData.ToEventData(), new RaiseEventOptions()
            {
                CachingOption = EventCaching.AddToRoomCache,
                Receivers = ReceiverGroup.Others
            }, SendOptions.SendReliable);
        }

        private void Update()
        {
            UpdateHammer();
            SyncNickName();
        }

        /// <summary>
        /// Moves the target only after network data has arrived. Each frame the position control
        /// derives the new target from the current one.
        /// </summary>
        private void UpdateHammer()
        {
            if (!_hammerModel.SynchronizeEnabled || !_receivedNetworkUpdate)
            {
                return;
            }

            _hammer.Target = _hammerControl.UpdatePosition(_hammer.Target);
        }

        /// <summary>
        /// Replaces any serialized position models with fresh ones and enables both. The hammer is
        /// found among the children, so it must exist when Awake runs.
        /// </summary>
        private void Awake()
        {
            _positionModel = new PhotonTransformViewPositionModel();
            _hammerModel = new PhotonTransformViewPositionModel();
            _hammerControl = new PhotonHammerPositionControl(_hammerModel);
            _view = GetComponent<CharacterView>();

            _positionModel.SynchronizeEnabled = true;
            _hammerModel.SynchronizeEnabled = true;

            _hammer = GetComponentInChildren<HammerController>();
        }

        /// <summary>
        /// The skin event goes out before the bot parameters. Both depend on the ownership and bot
        /// state that exist at Start.
        /// </summary>
        private void Start()
        {
            InitializeSkins();
            SyncBotValue();
        }

        /// <summary>
        /// Registering with PhotonNetwork is what routes raised events to OnEvent. Removing the
        /// target on disable stops that delivery.
        /// </summary>
        public override void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        public override void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }
    }
}
