using UnityEngine;

namespace DraneTro.Quests {
    /// <summary>
    /// One quest: the property it counts, the total to reach, and the filters that decide which
    /// increments count.
    /// </summary>
    [CreateAssetMenu(fileName = "Quest", menuName = "DraneTro/Quests/Quest")]
    public class QuestSettings : ScriptableObject
    {
        public string ID {
            get {
                return m_id;
            }
        }

        /// <summary>
        /// Localization key of the quest description.
        /// </summary>
        public string localization {
            get {
                return m_localization;
            }
        }

        /// <summary>
        /// Name of the property whose increments advance the quest, one of QuestDefines.Properties.
        /// </summary>
        public string property {
            get {
                return m_property;
            }
        }

        public QuestVariableSettings total {
            get {
                return m_total;
            }
        }

        /// <summary>
        /// Filters (QuestDefines.Filters) an increment must carry to count; empty counts all.
        /// </summary>
        public string[] filters {
            get {
                return m_filters;
            }
        }

        [SerializeField] private string m_id = string.Empty;
        [SerializeField] private string m_localization = string.Empty;
        [SerializeField] private string m_property = string.Empty;
        [SerializeField] private QuestVariableSettings m_total = new QuestVariableSettings();
        [SerializeField] private string[] m_filters = new string[0];
    }
}
