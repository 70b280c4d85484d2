using System.Collections.Generic;
using _GetOverIt.Content._Programmers.Scripts.Character;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using ExitGames.Client.Photon;

namespace game.scenes.pvpGame
{
    /// <summary>
    /// The room's shared race state on the scene object "pvp/PvPSyncObject" that the master client
    /// makes: the phase and when it began, the room's age and the finishing order. The master
    /// decides the finishers and sends what changes; the other clients follow its events.
    /// </summary>
    public class PvPSyncObject : MonoBehaviourPun, IPvPData, IOnEventCallback
    {
        public static PvPSyncObject Instance { get; private set; }

        private PvPState _state = PvPState.Initialize;

        private float _stateStartTime;

        private int _roomTimestamp;

        private readonly List<int> _finishedPlayers = new List<int>();

        public PvPRoomData Room { get; private set; }

        public PvPState State
        {
            get { return _state; }
            set { SetState(value); }
        }

        public float TimeSinceState => Time.time - _stateStartTime;

        /// <summary>
        /// Milliseconds of game time at which this client's copy of the room began.
        /// </summary>
        public int RoomTimestamp => _roomTimestamp;

        /// <summary>
        /// Seconds since the room's sync object was made.
        /// </summary>
        public float RoomTime => (Milliseconds - _roomTimestamp) / 1000f;

        /// <summary>
        /// View ids in finishing order, so a place is the index plus one.
        /// </summary>
        public List<int> FinishedPlayers => _finishedPlayers;

        IReadOnlyList<int> IPvPData.FinishedPlayers => _finishedPlayers;

        private static int Milliseconds => Mathf.RoundToInt(Time.time * 1000f);

        public void Initialize(PvPRoomData room)
        {
            Room = room;
        }

        /// <summary>
        /// Any client may move its own copy on; only the master's change reaches the others.
        /// </summary>
        public void SetState(PvPState state)
        {
            _state = state;
            _stateStartTime = Time.time;

            if (PhotonNetwork.IsMasterClient)
            {
                Send(PvPEventCodes.PvPGameStateChangedEvent, new object[] { (byte) _state, TimeSinceState, RoomTime });
            }
        }

        public void AddFinishedPlayer(int id)
        {
            if (_finishedPlayers.Contains(id))
            {
                return;
            }

            _finishedPlayers.Add(id);

            if (PhotonNetwork.IsMasterClient)
            {
                Send(PvPEventCodes.PlayerStateChanaged, _finishedPlayers.ToArray());
            }
        }

        public void UpdateFinishedPlayers(List<int> ids)
        {
            _finishedPlayers.Clear();
            _finishedPlayers.AddRange(ids);
        }

        /// <summary>
        /// The state event carries how long the master has been in the phase and how old the room
        /// is, so every client counts down to the same moment.
        /// </summary>
        public void OnEvent(EventData photonEvent)
        {
            switch (photonEvent.Code)
            {
                case (byte) PvPEventCodes.PvPGameStateChangedEvent:
                {
                    var data = (object[]) photonEvent.CustomData;
                    _state = (PvPState) (byte) data[0];
                    _stateStartTime = Time.time - (float) data[1];
                    _roomTimestamp = Milliseconds - Mathf.RoundToInt((float) data[2] * 1000f);
                }
                    break;

                case (byte) PvPEventCodes.PlayerStateChanaged:
                    UpdateFinishedPlayers(new List<int>((int[]) photonEvent.CustomData));
                    break;
            }
        }

        private static void Send(PvPEventCodes code, object content)
        {
            PhotonNetwork.RaiseEvent((byte) code, content, new RaiseEventOptions { Receivers = ReceiverGroup.Others }, SendOptions.SendReliable);
        }

        /// <summary>
        /// On the master, during the race, a character within EndPointWinDistance of the finish
        /// point joins the finishers.
        /// </summary>
        private void Update()
        {
            if (_state != PvPState.Playing || Room == null || !PhotonNetwork.IsMasterClient)
            {
                return;
            }

            var finish = Room.EndPoint.transform.position;
            foreach (var character in CharacterView.CharacterViews)
            {
                if ((character.transform.position - finish).magnitude <= Room.Settings.EndPointWinDistance)
                {
                    AddFinishedPlayer(character.PhotonView.ViewID);
                }
            }
        }

        private void Awake()
        {
            Instance = this;
            _roomTimestamp = Milliseconds;
            _stateStartTime = Time.time;
        }

        private void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        private void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
