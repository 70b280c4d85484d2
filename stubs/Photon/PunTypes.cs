// Stand-in for parts of Photon.Pun (PUN 2): serialization stream, server settings and the transform sync model.
using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>Written by an object's owner and read, in the same order, by the other clients.</summary>
    public class PhotonStream
    {
        private readonly Queue<object> m_values = new Queue<object>();

        internal PhotonStream(bool write)
        {
            IsWriting = write;
        }

        public bool IsWriting { get; private set; }

        public void SendNext(object obj) { m_values.Enqueue(obj); }

        public object ReceiveNext() { return m_values.Dequeue(); }
    }

    /// <summary>Who sent a serialized update and when; the loopback streams nothing, so it holds nothing.</summary>
    public struct PhotonMessageInfo
    {
    }

    /// <summary>A component whose state an owner streams to the other clients.</summary>
    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    /// <summary>How a synchronized position follows the received one.</summary>
    [System.Serializable]
    public class PhotonTransformViewPositionModel
    {
        public bool SynchronizeEnabled;

        /// <summary>Share of the gap to the received position closed per second.</summary>
        public float InterpolateLerpSpeed = 10f;
    }

    /// <summary>The connection settings, from Resources "PhotonServerSettings" when there is one.</summary>
    public class ServerSettings : ScriptableObject
    {
        public AppSettings AppSettings = new AppSettings();
        public bool StartInOfflineMode;
    }
}
