// Stand-in for parts of Photon.Pun (PUN 2): serialization stream, server settings and the transform sync model.
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>Written by an object's owner and read, in the same order, by the other clients; the loopback opens none.</summary>
    public abstract class PhotonStream
    {
        public abstract bool IsWriting { get; }

        public abstract void SendNext(object obj);

        public abstract object ReceiveNext();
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
