// Stand-in for Photon.Pun.PhotonView (PUN 2): a networked object's id and owner.
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>Identifies an object across the room; PhotonNetwork.Instantiate gives it its ViewID and owner.</summary>
    public class PhotonView : MonoBehaviour
    {
        public int ViewID { get; internal set; }

        private Player m_owner;

        /// <summary>A scene object (no owner set) belongs to the master client while in a room, and to no one outside one.</summary>
        public Player Owner
        {
            get { return m_owner ?? (PhotonNetwork.IsMasterClient ? PhotonNetwork.LocalPlayer : null); }
        }

        public bool IsMine
        {
            get { return Owner != null && Owner == PhotonNetwork.LocalPlayer; }
        }

        public void TransferOwnership(Player newOwner) { m_owner = newOwner; }

        public void TakeOwnership() { m_owner = PhotonNetwork.LocalPlayer; }

        internal void SetOwner(Player owner) { m_owner = owner; }
    }
}
