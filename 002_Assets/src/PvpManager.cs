/*
 * Wrapper around Photon PUN that persists across scenes. It connects online or offline and finds
 * or creates a room in a lobby named by game type. It turns Photon callbacks into its own events
 * and status flags. Photon accepts the room join calls only after OnConnectedToMaster. Once in a
 * room, OnJoinedRoom publishes the local account's name and items and pauses the message queue
 * until Ready is called. Disconnect causes are mapped to ErrorStatus and IsMaxCCUReached, and a
 * coroutine broadcasts server statistics once per real-time second.
 */
using System;
using System.Collections;
using Assets.game.logic.account;
using Assets.game.scenes.pvpChooseMode;
using Assets.game.scenes.pvpGame;
using DraneTro.Unity;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;



public class PvpManager : MonoBehaviourPunCallbacks
{
    #region Singleton

    private static PvpManager m_instance;
    private static bool m_instantiated;

    /// <summary>
    /// The first read loads the PvpManager prefab from Resources, instantiates it and keeps it
    /// across scene loads; later reads return the cached component.
    /// </summary>
    public static PvpManager instance
    {
        get
        {
            if (!m_instantiated)
            {
                var prefab = Resources.Load("PvpManager");
                var managerObject = (GameObject) Instantiate(prefab);

                DontDestroyOnLoad(managerObject);

                m_instance = managerObject.GetComponent<PvpManager>();
                m_instantiated = true;
            }
            return m_instance;
        }
    }
    #endregion


    #region Properties

    private TypedLobby _type;
    private ServerSettings _serverSettings;
    private PvPSettings _settings;
    public event Action onConnected;
    public event Action onJoinRoom;
    public event Action<object[]> OnPlayerPropertyChanged;
    public event Action<Player> OnPlayerConnected;
    public delegate void AppStatsChanged(int playersOnMaster, int playersOnRooms, int roomCount);
    public event AppStatsChanged onAppStatsChanged;

    /// <summary>
    /// Checked from most to least connected: ConnectedAndReady when Photon is ready, Connected when
    /// only connected, otherwise Disconnect.
    /// </summary>
    public ConnectionStatus ConnectionStatus => PhotonNetwork.IsConnectedAndReady ? ConnectionStatus.ConnectedAndReady : (PhotonNetwork.IsConnected ? ConnectionStatus.Connected : (PhotonNetwork.IsConnected ? ConnectionStatus.Connecting : ConnectionStatus.Disconnect));
    public bool offlineMode
    {
        get => PhotonNetwork.OfflineMode;
        set => PhotonNetwork.OfflineMode = value;
    }
    public bool IsConnectedAndReady => PhotonNetwork.IsConnectedAndReady;
    public bool InRoom => PhotonNetwork.InRoom;
    public bool IsConnectedToMaster { get; protected set; } = false;
    public bool IsConnected => PhotonNetwork.IsConnected;
    public bool IsOnline => !PhotonNetwork.OfflineMode;
    public ServerSettings ServerSettings => PhotonNetwork.PhotonServerSettings;
    public Player Player => PhotonNetwork.LocalPlayer;
    /// <summary>
    /// Loaded from LevelsDb on the first read and cached after that.
    /// </summary>
    public PvPSettings PvPSettings
    {
        get
        {
            if (_settings == null)
            {
                _settings = LevelsDb.Load().Settings;
            }
            return _settings;
        }
    }

    public bool IsMaxCCUReached { get; protected set; } = false;
    public PvPErrorStatus ErrorStatus { get; protected set; } = PvPErrorStatus.None;
    #endregion

    private void Awake()
    {
        // The stats loop starts when the object wakes and runs until it is destroyed.
        // WaitForSecondsRealtime keeps it ticking even when Time.timeScale is 0.
        StartCoroutine(AppStatDispatchRoutine());
    }

    private IEnumerator AppStatDispatchRoutine()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1f);
            onAppStatsChanged?.Invoke(PhotonNetwork.CountOfPlayersOnMaster, PhotonNetwork.CountOfPlayersInRooms, PhotonNetwork.CountOfRooms);
        }
    }

    #region MonoBehaviour

    public void Ready()
    {
        // Resumes the queue that OnJoinedRoom paused, so buffered room messages are dispatched
        // from here on.
        PhotonNetwork.IsMessageQueueRunning = true;
    }

    public bool Connect(bool offline)
    {
        // Already connected in the requested mode, so it reports success without reconnecting. The
        // transform converts to true through Unity's Object bool operator.
        if (PhotonNetwork.IsConnected && PhotonNetwork.OfflineMode == offline)
            return this.transform;

        // Clears the earlier failure state so a new attempt doesn't report old errors.
        ErrorStatus = PvPErrorStatus.None;
        IsMaxCCUReached = false;

        // StartInOfflineMode on the shared server settings decides whether ConnectUsingSettings
        // connects offline or online.
        ServerSettings.StartInOfflineMode = offline;
        return PhotonNetwork.ConnectUsingSettings();
    }

    public bool JoinOrCreateRandomRoom(string type)
    {
        // The result only says whether a join or create request was sent; the room join itself is
        // reported later through OnJoinedRoom or a failure callback.
        var res = JoinRandomOrCreate(type);
        if (res)
        {
            Debug.LogFormat("JOINED TO PHOTON ROOM");
        }
        else
        {
            
            Debug.LogError("Photon room connection FAILED");
        }
        return res;
    }

    public void Disconnect()
    {
        if (PhotonNetwork.IsConnected)
            PhotonNetwork.Disconnect();
    }

    public void LeaveRoomAndDisconnect()
    {
        if (PhotonNetwork.InRoom)
        {
            PhotonNetwork.LeaveRoom(true);
        }

        // Disconnects straight away; OnLeftRoom also disconnects once the leave completes.
        Disconnect();
    }

    public override void OnConnectedToMaster()
    {
        onConnected?.Invoke();
        // The event is raised before IsConnectedToMaster is set, so handlers still read false.
        IsConnectedToMaster = true;
    }

    public override void OnDisconnected(DisconnectCause cause)
    {
        if (cause == DisconnectCause.MaxCcuReached)
        {
            IsMaxCCUReached = true;
        }
        Debug.LogFormat("OnConnectionFail: cause = {0}", cause);
        OnPvPConnectionFailed(cause);
        base.OnDisconnected(cause);
        // Cleared only after the failure mapping and the base call have run.
        IsConnectedToMaster = false;
    }

    public override void OnCreatedRoom()
    {
        base.OnCreatedRoom();
    }

    private void OnPvPConnectionFailed(DisconnectCause cause)
    {
        // Causes not listed here, such as a normal client disconnect, leave ErrorStatus unchanged.
        switch (cause)
        {
            case DisconnectCause.MaxCcuReached:
                ErrorStatus = PvPErrorStatus.MaxCCUReached;
                IsMaxCCUReached = true;
                break;

            case DisconnectCause.ExceptionOnConnect:
            case DisconnectCause.Exception:
            case DisconnectCause.ClientTimeout:
            case DisconnectCause.DisconnectByServerLogic:
            case DisconnectCause.InvalidAuthentication:
            case DisconnectCause.AuthenticationTicketExpired:
            case DisconnectCause.InvalidRegion:
                ErrorStatus = PvPErrorStatus.ConnectionFail;
                break;
        }
    }

    public override void OnJoinedRoom()
    {
        onJoinRoom?.Invoke();
        var account = Locator.Resolve<IAccount>();
        // Publishes the account's name, plus its active character, knife and box under the short
        // keys c, h and b, for other clients to read.
        PhotonNetwork.LocalPlayer.NickName = account.userName.value;

        PhotonNetwork.LocalPlayer.SetCustomProperties(new Hashtable {
            {"c", account.activeCharacter.value},
            {"h", account.activeKnife.value},
            {"b", account.activeBox.value}
         });

        // Incoming messages are buffered, not dispatched, until Ready turns the queue back on.
        PhotonNetwork.IsMessageQueueRunning = false;
    }

    public override void OnLeftRoom()
    {
        Debug.Log("OnLeftRoom");
        base.OnLeftRoom();

        // Leaving a room always drops the whole connection too.
        PhotonNetwork.Disconnect();
    }

    public override void OnJoinRandomFailed(short code, string message)
    {
        Debug.LogFormat("OnPhotonRandomJoinFailed: code = {0}, msg = {1}", code, message);
        base.OnJoinRandomFailed(code, message);

        // 32760 is Photon's no-match-found code. Only then is a new room for up to 4 players
        // created in the same lobby, with a name the server assigns.
        if (code == 32760)
        {
            var roomOptions = new RoomOptions {MaxPlayers = 4};
            PhotonNetwork.CreateRoom(null, roomOptions, _type);
        }
    }

    private bool JoinRandomOrCreate(string gameType)
    {
        var result = false;

        // The game type becomes the lobby name, so only players searching with the same type meet.
        _type = new TypedLobby(gameType, LobbyType.Default);

        try
        {
            // FillRoom places players into the oldest open room with space first, limited to
            // MaxPlayersCount.
            result = PhotonNetwork.JoinRandomRoom(null, this.PvPSettings.MaxPlayersCount, MatchmakingMode.FillRoom, _type);

            if (!result)
            {
                Debug.LogFormat("JOINED FALSE. CREATE PHOTON ROOM");
                var settings = PvPSettings;
                var options = new RoomOptions {MaxPlayers = settings.MaxPlayersCount, IsOpen = true, IsVisible = true};
                // Runs when the random join request can't be sent. It joins or creates a room
                // named by this device's unique identifier, so repeated attempts from one device
                // use the same room name.
                result = PhotonNetwork.JoinOrCreateRoom(SystemInfo.deviceUniqueIdentifier, options, _type);
            }
        }
        catch (Exception exception)
        {
            // Any exception is logged, and the method then returns false.
            Debug.LogError(exception);
        }

        return result;
    }

    #endregion
}
