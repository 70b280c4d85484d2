// Stand-in for Photon.Pun.MonoBehaviourPun and MonoBehaviourPunCallbacks (PUN 2): script bases with the object's PhotonView and the client's callbacks.
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>A script on a networked object.</summary>
    public class MonoBehaviourPun : MonoBehaviour
    {
        private PhotonView m_photonView;

        public PhotonView photonView
        {
            get
            {
                if (m_photonView == null) m_photonView = GetComponent<PhotonView>();
                return m_photonView;
            }
        }
    }

    /// <summary>Registered for every client callback while enabled; override the ones wanted.</summary>
    public class MonoBehaviourPunCallbacks : MonoBehaviourPun, IConnectionCallbacks, IMatchmakingCallbacks, IInRoomCallbacks
    {
        public virtual void OnEnable() { PhotonNetwork.AddCallbackTarget(this); }

        public virtual void OnDisable() { PhotonNetwork.RemoveCallbackTarget(this); }

        public virtual void OnConnectedToMaster() { }
        public virtual void OnDisconnected(DisconnectCause cause) { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnLeftRoom() { }
        public virtual void OnMasterClientSwitched(Player newMasterClient) { }
    }
}
