// Stand-in for Photon.Pun.PhotonNetwork (PUN 2) as an offline loopback: connecting succeeds, the local
// player is alone and master client in any room it joins or creates, events raised to all come back to
// it, Instantiate makes the Resources prefab, LoadLevel loads the scene. Callbacks and events arrive on
// later frames through PhotonHandler, and only while IsMessageQueueRunning.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Photon.Pun
{
    public static class PhotonNetwork
    {
        /// <summary>Photon's answer when no room fits a random join.</summary>
        private const short NoRandomMatchFound = 32760;

        private const int ViewIdsPerActor = 1000;

        private static PhotonHandler s_handler;
        private static readonly List<object> s_targets = new List<object>();
        private static Player s_localPlayer;
        private static ServerSettings s_settings;
        private static bool s_offline;
        private static bool s_connected;
        private static bool s_atMaster;
        private static bool s_joining;
        private static Room s_room;
        private static int s_session;
        private static int s_lastSceneViewId;
        private static int s_lastPlayerViewId;
        private static bool s_queueRunning;
        private static AsyncOperation s_levelLoad;

        /// <summary>
        /// The loopback's state lives as long as its handler object: after the Unity world is reset
        /// (the handler gone), the client starts disconnected again.
        /// </summary>
        private static void World()
        {
            if (s_handler != null) return;
            s_targets.Clear();
            PhotonHandler.Clear();
            s_localPlayer = new Player(Guid.NewGuid().ToString());
            s_settings = null;
            s_offline = s_connected = s_atMaster = s_joining = false;
            s_room = null;
            s_session++;
            s_lastSceneViewId = s_lastPlayerViewId = 0;
            s_queueRunning = true;
            s_levelLoad = null;
            var go = new GameObject("PhotonMono");
            go.hideFlags = HideFlags.HideAndDontSave;
            Object.DontDestroyOnLoad(go);
            s_handler = go.AddComponent<PhotonHandler>();
        }

        public static ServerSettings PhotonServerSettings
        {
            get
            {
                World();
                if (s_settings == null)
                    s_settings = Resources.Load<ServerSettings>("PhotonServerSettings") ?? ScriptableObject.CreateInstance<ServerSettings>();
                return s_settings;
            }
        }

        public static Player LocalPlayer { get { World(); return s_localPlayer; } }

        public static bool IsConnected { get { World(); return s_connected; } }

        /// <summary>Connected and able to match: on the master server or in a room.</summary>
        public static bool IsConnectedAndReady { get { World(); return s_connected && (s_atMaster || s_room != null); } }

        public static bool InRoom { get { World(); return s_room != null; } }

        public static Room CurrentRoom { get { World(); return s_room; } }

        /// <summary>Alone in its room, the local player is always the master client there.</summary>
        public static bool IsMasterClient { get { return InRoom; } }

        public static Player[] PlayerList { get { return InRoom ? new[] { s_localPlayer } : new Player[0]; } }

        public static int CountOfPlayersOnMaster { get { return IsConnected && !InRoom && !s_offline ? 1 : 0; } }
        public static int CountOfPlayersInRooms { get { return InRoom && !s_offline ? 1 : 0; } }
        public static int CountOfRooms { get { return CountOfPlayersInRooms; } }

        public static bool AutomaticallySyncScene { get; set; }

        /// <summary>While false, callbacks and events wait in the queue.</summary>
        public static bool IsMessageQueueRunning
        {
            get { World(); return s_queueRunning; }
            set { World(); s_queueRunning = value; }
        }

        internal static bool QueueRunning { get { return s_queueRunning; } }

        /// <summary>0 before any LoadLevel, then the load's progress (1 once done).</summary>
        public static float LevelLoadingProgress { get { World(); return s_levelLoad == null ? 0f : s_levelLoad.progress; } }

        /// <summary>True connects to the offline room server at once; false ends that session.</summary>
        public static bool OfflineMode
        {
            get { World(); return s_offline; }
            set
            {
                World();
                if (value == s_offline) return;
                if (value && s_connected)
                {
                    Debug.LogError("OfflineMode can't be set while connected. Disconnect first.");
                    return;
                }
                if (!value)
                {
                    Drop(DisconnectCause.DisconnectByClientLogic);
                    return;
                }
                s_offline = true;
                BeginSession();
            }
        }

        public static void AddCallbackTarget(object target)
        {
            World();
            if (!s_targets.Contains(target)) s_targets.Add(target);
        }

        public static void RemoveCallbackTarget(object target)
        {
            World();
            s_targets.Remove(target);
        }

        public static bool ConnectUsingSettings()
        {
            World();
            if (s_connected && !s_offline)
            {
                Debug.LogWarning("ConnectUsingSettings() failed: the client is connected already.");
                return false;
            }
            if (PhotonServerSettings.StartInOfflineMode)
            {
                OfflineMode = true;
                return true;
            }
            if (s_offline) OfflineMode = false;
            BeginSession();
            return true;
        }

        public static void Disconnect()
        {
            World();
            if (s_connected) Drop(DisconnectCause.DisconnectByClientLogic);
        }

        /// <summary>No one else is matchmaking, so only the offline room server has a room for a random join.</summary>
        public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby)
        {
            if (!CanMatch("JoinRandomRoom")) return false;
            if (s_offline) return Enter(new Room("offline room", new RoomOptions { MaxPlayers = expectedMaxPlayers }), false);
            var session = s_session;
            s_joining = true;
            Post(session, () =>
            {
                s_joining = false;
                Each<IMatchmakingCallbacks>(c => c.OnJoinRandomFailed(NoRandomMatchFound, "No match found"));
            });
            return true;
        }

        /// <summary>Rooms exist only while the local player is in one, so the room is always created.</summary>
        public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
        {
            return CanMatch("JoinOrCreateRoom") && Enter(new Room(roomName, roomOptions), true);
        }

        /// <summary>A null name gets a generated one.</summary>
        public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
        {
            return CanMatch("CreateRoom") && Enter(new Room(roomName ?? Guid.NewGuid().ToString(), roomOptions), true);
        }

        /// <summary>The client returns to the master server afterwards, unless it disconnects first.</summary>
        public static bool LeaveRoom(bool becomeInactive = true)
        {
            World();
            if (s_room == null)
            {
                Debug.LogWarning("LeaveRoom() failed: the client is not in a room.");
                return false;
            }
            s_room = null;
            s_localPlayer.ActorNumber = -1;
            var session = s_session;
            Post(session, () =>
            {
                Each<IMatchmakingCallbacks>(c => c.OnLeftRoom());
                if (session == s_session) Each<IConnectionCallbacks>(c => c.OnConnectedToMaster());
            });
            return true;
        }

        /// <summary>Events go to the local listeners unless they are sent to the others only.</summary>
        public static bool RaiseEvent(byte eventCode, object eventContent, RaiseEventOptions raiseEventOptions, SendOptions sendOptions)
        {
            World();
            if (s_room == null)
            {
                Debug.LogWarning("RaiseEvent() failed: the client is not in a room.");
                return false;
            }
            var options = raiseEventOptions ?? RaiseEventOptions.Default;
            if (options.Receivers == ReceiverGroup.Others) return true;
            var photonEvent = new EventData { Code = eventCode, CustomData = eventContent };
            Post(s_session, () => Each<IOnEventCallback>(c => c.OnEvent(photonEvent)));
            return true;
        }

        /// <summary>The local player's object: its PhotonViews get new ids and the local owner.</summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            World();
            if (s_room == null)
            {
                Debug.LogErrorFormat("Failed to Instantiate prefab: {0}. The client should be in a room.", prefabName);
                return null;
            }
            return Spawn(prefabName, position, rotation, s_localPlayer);
        }

        /// <summary>A room object owned by no player; only the master client may make one.</summary>
        public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group = 0, object[] data = null)
        {
            if (!IsMasterClient)
            {
                Debug.LogErrorFormat("Failed to InstantiateSceneObject prefab: {0}. The client is not the master client.", prefabName);
                return null;
            }
            return Spawn(prefabName, position, rotation, null);
        }

        public static void LoadLevel(string levelName)
        {
            World();
            s_levelLoad = SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Single);
        }

        // ---- the loopback ----

        private static bool CanMatch(string operation)
        {
            World();
            if (!s_connected || !s_atMaster || s_room != null || s_joining)
            {
                Debug.LogErrorFormat("{0} failed: the client must be connected to the master server and not in or joining a room.", operation);
                return false;
            }
            return true;
        }

        /// <summary>Offline there is no server to wait for, so matchmaking may start at once.</summary>
        private static void BeginSession()
        {
            s_connected = true;
            s_atMaster = s_offline;
            Post(s_session, () =>
            {
                s_atMaster = true;
                Each<IConnectionCallbacks>(c => c.OnConnectedToMaster());
            });
        }

        private static void Drop(DisconnectCause cause)
        {
            s_connected = s_atMaster = s_joining = s_offline = false;
            s_room = null;
            s_localPlayer.ActorNumber = -1;
            s_session++;
            Post(s_session, () => Each<IConnectionCallbacks>(c => c.OnDisconnected(cause)));
        }

        private static bool Enter(Room room, bool created)
        {
            s_joining = true;
            Post(s_session, () =>
            {
                s_joining = false;
                s_room = room;
                s_localPlayer.ActorNumber = 1;
                if (created) Each<IMatchmakingCallbacks>(c => c.OnCreatedRoom());
                Each<IMatchmakingCallbacks>(c => c.OnJoinedRoom());
            });
            return true;
        }

        /// <summary>The action is dropped if the connection it belongs to ended before it ran.</summary>
        private static void Post(int session, Action action)
        {
            PhotonHandler.Post(() =>
            {
                if (session == s_session) action();
            });
        }

        /// <summary>Targets registered at the time of the call; destroyed ones are skipped.</summary>
        private static void Each<T>(Action<T> call) where T : class
        {
            foreach (var target in s_targets.ToArray())
            {
                var callback = target as T;
                var unityObject = target as Object;
                if (callback == null || (!ReferenceEquals(unityObject, null) && unityObject == null)) continue;
                if (!s_targets.Contains(target)) continue;
                try
                {
                    call(callback);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, Player owner)
        {
            var prefab = Resources.Load<GameObject>(prefabName);
            if (prefab == null)
            {
                Debug.LogErrorFormat("Failed to Instantiate prefab: {0}. Verify the prefab is in a Resources folder.", prefabName);
                return null;
            }

            // The copy wakes only once its views carry their ids and owner.
            var wasActive = prefab.activeSelf;
            prefab.SetActive(false);
            var go = Object.Instantiate(prefab, position, rotation);
            prefab.SetActive(wasActive);

            var views = go.GetComponentsInChildren<PhotonView>(true);
            if (views.Length == 0) Debug.LogErrorFormat("Prefab {0} has no PhotonView.", prefabName);
            foreach (var view in views)
            {
                view.ViewID = owner == null ? ++s_lastSceneViewId : owner.ActorNumber * ViewIdsPerActor + ++s_lastPlayerViewId;
                view.SetOwner(owner);
            }
            go.SetActive(wasActive);
            return go;
        }
    }
}
