/*
 * Photon load-test component. Its Start coroutine connects to Photon with the project settings and
 * waits until the client is connected and ready. It then joins or creates an open, visible room
 * for up to eight players, named after the device id, in a typed lobby, and waits until it is
 * inside. Each stage is logged.
 */
using System.Collections;
using Photon.Pun;
using UnityEngine;

namespace Tests.PhotonLoadTest
{
    public class PhotonTest : MonoBehaviour
    {
        private IEnumerator Start()
        {
            PhotonNetwork.ConnectUsingSettings();
            yield return new WaitUntil(() => PhotonNetwork.IsConnectedAndReady);
            Debug.LogFormat("CONNECTED to PHOTON");

            var lobby = new Photon.Realtime.TypedLobby("GameCcuTest", Photon.Realtime.LobbyType.Default);
            
            
            var roomOptions = new Photon.Realtime.RoomOptions
            {
                MaxPlayers = 8,
                IsOpen = true,
                IsVisible = true,
            };
            
            // With the device id as the room name, each device joins or creates a room of its own.
            PhotonNetwork.JoinOrCreateRoom(SystemInfo.deviceUniqueIdentifier, roomOptions, lobby);
            yield return new WaitUntil(() => PhotonNetwork.InRoom);
            Debug.LogFormat("CONNECTED to ROOM");
        }
    }
}
