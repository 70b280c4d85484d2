/*
 * ScriptableObject asset, made from the editor's create menu, that holds the Google Play server
 * client ID plus serialized string arrays of achievement aliases and IDs and of leaderboard
 * aliases and IDs. The arrays start empty on a new asset.
 */
using UnityEngine;

namespace DraneTro.Social.GooglePlay
{
    [CreateAssetMenu(fileName = "GooglePlaySocial", menuName = "DraneTro/Social/GooglePlay/SocialSettings")]
    public sealed class GooglePlaySocialSettings : ScriptableObject
    {
        [SerializeField]
        private string m_serverClientID;
        /// <summary>
        /// Has no default value, so it is null until set in the inspector.
        /// </summary>
        public string serverClientID => m_serverClientID;

        [SerializeField]
        private string[] m_achievementsAliases = new string[0];
        /// <summary>
        /// Each array getter hands out the serialized array itself, not a copy.
        /// </summary>
        public string[] achievementsAliases => m_achievementsAliases;

        [SerializeField]
        private string[] m_achievementsIDs = new string[0];
        public string[] achievementsIDs => m_achievementsIDs;

        [SerializeField]
        private string[] m_leadeboardAliases = new string[0];
        public string[] leadeboardAliases => m_leadeboardAliases;

        [SerializeField]
        private string[] m_leaderboardIDs = new string[0];
        public string[] leaderboardIDs => m_leaderboardIDs;
    }
}
