using Photon.Pun;
using UnityEngine;

namespace GetOverIt.Character
{
    /// <summary>
    /// Carries the hammer's target over the character's serialize stream: the owner writes it, the
    /// others keep the last received one and ease their own target towards it each frame.
    /// </summary>
    public class PhotonHammerPositionControl
    {
        private readonly PhotonTransformViewPositionModel _model;

        private Vector3 _networkPosition;

        public PhotonHammerPositionControl(PhotonTransformViewPositionModel model)
        {
            _model = model;
        }

        /// <summary>
        /// Closes InterpolateLerpSpeed of the gap per second; with no speed it jumps to the received
        /// position.
        /// </summary>
        public Vector3 UpdatePosition(Vector3 currentPosition)
        {
            if (_model.InterpolateLerpSpeed <= 0f)
            {
                return _networkPosition;
            }

            return Vector3.Lerp(currentPosition, _networkPosition, Time.deltaTime * _model.InterpolateLerpSpeed);
        }

        public Vector3 GetNetworkPosition()
        {
            return _networkPosition;
        }

        /// <summary>
        /// Writes or reads one position; nothing goes through while synchronization is off.
        /// </summary>
        public void OnPhotonSerializeView(Vector3 currentPosition, PhotonStream stream, PhotonMessageInfo info)
        {
            if (!_model.SynchronizeEnabled)
            {
                return;
            }

            if (stream.IsWriting)
            {
                stream.SendNext(currentPosition);
            }
            else
            {
                _networkPosition = (Vector3) stream.ReceiveNext();
            }
        }
    }
}
