/*
 * ScriptableObject asset, made from the editor's create menu, that holds serialized string arrays
 * of achievement aliases and IDs and of leaderboard aliases and IDs for the Game Center social
 * setup. Each array starts empty rather than null on a newly created asset.
 */
using UnityEngine;

namespace DraneTro.Social.GameCenter
{
    [CreateAssetMenu(fileName = "GameCenterSocial", menuName = "DraneTro/Social/GameCenter/SocialSettings")]
    public sealed class GameCenterSocialSettings : ScriptableObject
    {
        [SerializeField]
        private string[] m_achievementsAliases = new string[0];
        /// <summary>
        /// Returns the serialized array itself, so a caller that edits it changes the asset's data
        /// in memory.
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
