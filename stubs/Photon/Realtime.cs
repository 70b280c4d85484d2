// Stand-in for Photon.Realtime (Photon's matchmaking API): players, rooms, lobbies, event options and the callback interfaces.
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    /// <summary>A client in a room; the loopback has only the local one.</summary>
    public class Player
    {
        internal Player(string userId)
        {
            UserId = userId;
            ActorNumber = -1;
            CustomProperties = new Hashtable();
        }

        public string NickName { get; set; }
        public string UserId { get; private set; }

        /// <summary>The player's number in the room it is in, -1 outside a room.</summary>
        public int ActorNumber { get; internal set; }

        public Hashtable CustomProperties { get; private set; }

        /// <summary>Keys given are set; a key with a null value is removed.</summary>
        public bool SetCustomProperties(Hashtable propertiesToSet)
        {
            foreach (var pair in propertiesToSet)
            {
                if (pair.Value == null) CustomProperties.Remove(pair.Key);
                else CustomProperties[pair.Key] = pair.Value;
            }
            return true;
        }
    }

    /// <summary>The room the local player is in.</summary>
    public class Room
    {
        internal Room(string name, RoomOptions options)
        {
            Name = name;
            MaxPlayers = options == null ? (byte)0 : options.MaxPlayers;
            IsOpen = options == null || options.IsOpen;
        }

        public string Name { get; private set; }
        public byte MaxPlayers { get; private set; }

        /// <summary>A closed room takes no one new.</summary>
        public bool IsOpen { get; set; }
    }

    /// <summary>The settings a new room is made with.</summary>
    public class RoomOptions
    {
        public byte MaxPlayers;
        public bool IsOpen = true;
        public bool IsVisible = true;
    }

    public enum LobbyType : byte { Default = 0 }

    /// <summary>A named pool of rooms for matchmaking; the loopback's only rooms are its own, so it keeps no pools.</summary>
    public class TypedLobby
    {
        public TypedLobby(string name, LobbyType type)
        {
        }
    }

    public enum MatchmakingMode : byte { FillRoom = 0 }

    public enum DisconnectCause
    {
        ExceptionOnConnect,
        Exception,
        ClientTimeout,
        DisconnectByServerLogic,
        DisconnectByClientLogic,
        InvalidAuthentication,
        AuthenticationTicketExpired,
        MaxCcuReached,
        InvalidRegion
    }

    /// <summary>Who gets a raised event: Others (the default) never includes the sender.</summary>
    public enum ReceiverGroup : byte { Others = 0, All = 1 }

    public enum EventCaching : byte { DoNotCache = 0, AddToRoomCache = 4 }

    /// <summary>Who receives an event and whether the room keeps it for later joiners.</summary>
    public class RaiseEventOptions
    {
        public static readonly RaiseEventOptions Default = new RaiseEventOptions();

        public ReceiverGroup Receivers;
        public EventCaching CachingOption;
    }

    /// <summary>The application ids the client connects with.</summary>
    [System.Serializable]
    public class AppSettings
    {
        public string AppIdChat = "";
    }

    public interface IConnectionCallbacks
    {
        void OnConnectedToMaster();
        void OnDisconnected(DisconnectCause cause);
    }

    public interface IMatchmakingCallbacks
    {
        void OnCreatedRoom();
        void OnJoinedRoom();
        void OnJoinRandomFailed(short returnCode, string message);
        void OnLeftRoom();
    }

    public interface IInRoomCallbacks
    {
        void OnMasterClientSwitched(Player newMasterClient);
    }

    /// <summary>Receives the room's events once registered with PhotonNetwork.AddCallbackTarget.</summary>
    public interface IOnEventCallback
    {
        void OnEvent(EventData photonEvent);
    }
}
