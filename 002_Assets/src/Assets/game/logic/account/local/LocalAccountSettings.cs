/*
 * A Unity ScriptableObject asset whose public fields are serialized and grouped in the inspector
 * under headers: currency, spin fee, knives, characters, boxes, levels, roulette and sets.
 */
using UnityEngine;

namespace Assets.game.logic.account.local
{
    /// <summary>
    /// CreateAssetMenu adds an editor menu entry, Game/Account Settings, that creates this asset
    /// with the default file name Account.
    /// </summary>
    [CreateAssetMenu(fileName = "Account", menuName = "Game/Account Settings")]
    public sealed class LocalAccountSettings : ScriptableObject
    {
        [Header("Currency")]
        public int m_initialGold;
        public int m_iitialTickets;

        [Header("Spin Fee")]
        public int m_initialSpinGoldFeeIndex;
        public int m_initialSpinTicketFeeIndex;

        [Header("Knives")]
        public string m_initialActiveKnife;
        public string[] m_initialKnives;

        [Header("Characters")]
        public string m_initialActiveCharacter;
        public string[] m_initialCharacters;

        [Header("Boxes")]
        public string m_initialActiveBox;
        public string[] m_initialBoxes;

        [Header("Levels")]
        public string[] m_initialLevels;
        public string[] m_initialChapters;
        public string[] m_initialRevealedChapters;

        /// <summary>
        /// Unlike the single int fee fields under Spin Fee, these are arrays of ints.
        /// </summary>
        [Header("Roulette")]
        public int[] m_rouletteGoldFee;
        public int[] m_rouletteTicketFee;

        [Header("Sets")]
        public string[] m_initialSets;
        public string[] m_initialRevealedSets;
    }
}
