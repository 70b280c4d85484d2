/*
 * Editor-creatable Unity asset that stores the serialized quest settings array and exposes it
 * read-only.
 */
using UnityEngine;

namespace DraneTro.Quests {
    [CreateAssetMenu(fileName = "QuestSystem", menuName = "DraneTro/Quests/Quest System")]
    public class QuestSystemSettings : ScriptableObject
    {
        public QuestSettings[] quests {
            get {
                return m_quests;
            }
        }

        /// <summary>
        /// Defaults to an empty array rather than null.
        /// </summary>
        [SerializeField, NotNull] private QuestSettings[] m_quests = new QuestSettings[0];
    }
}
