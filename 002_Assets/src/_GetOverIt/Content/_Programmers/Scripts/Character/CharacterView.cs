using System.Collections.Generic;
using GetOverIt.Character;
using Photon.Pun;
using UnityEngine;
using CharacterController = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController;
using CharacterProfile = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterProfile;

namespace _GetOverIt.Content._Programmers.Scripts.Character
{
    /// <summary>
    /// Front of one character object: its model, controllers and network view. Every enabled view
    /// is listed in CharacterViews, so a race can walk all players and bots.
    /// </summary>
    public class CharacterView : MonoBehaviour
    {
        private static readonly List<CharacterView> s_views = new List<CharacterView>();

        public static IReadOnlyList<CharacterView> CharacterViews => s_views;

        private CharacterModel _model;
        private CharacterController _characterController;
        private CharacterBotControls _characterBotControls;
        private PhotonView _photonView;

        public CharacterModel Model => _model;

        public CharacterController CharacterController => _characterController;

        public CharacterBotControls CharacterBotControls => _characterBotControls;

        public PhotonView PhotonView => _photonView;

        public bool IsBot => _model.IsBot;

        public bool IsMyPlayer => _model.IsMyPlayer;

        /// <summary>
        /// Whether this client drives the object (its owner, or the master for a bot).
        /// </summary>
        public bool IsMine => _photonView.IsMine;

        public string Nickname => _model.Nickname;

        private void Awake()
        {
            _model = GetComponent<CharacterModel>();
            _characterController = GetComponent<CharacterController>();
            _characterBotControls = GetComponent<CharacterBotControls>();
            _photonView = GetComponent<PhotonView>();
        }

        private void OnEnable()
        {
            s_views.Add(this);
        }

        private void OnDisable()
        {
            s_views.Remove(this);
        }

        public void SetNickname(string nickname)
        {
            _model.Nickname = nickname;
        }

        public void SetSkin(CharacterProfile profile)
        {
            _characterController.SetProfile(profile);
        }

        /// <summary>
        /// Turns the character's control on or off; a bot also stops thinking when turned off.
        /// </summary>
        public void SetState(bool active)
        {
            if (active)
            {
                _characterController.ActivateController();
                return;
            }

            _characterController.DeactivateController();
            if (_characterBotControls)
                _characterBotControls.Stop();
        }
    }
}
