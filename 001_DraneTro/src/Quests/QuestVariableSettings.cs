/*
 * Serializable value holding a quest variable's kind, a dynamic name and a constant number, each
 * set in the inspector and exposed read-only.
 */
using System;

namespace DraneTro.Quests {
    [Serializable]
    public class QuestVariableSettings {

        public QuestVariableType type {
            get {
                return m_type;
            }
        }

        public string dynamicName {
            get {
                return m_dynamicName;
            }
        }

        public int constValue {
            get {
                return m_constValue;
            }
        }

        /// <summary>
        /// A new instance defaults to ConstValue, with constant 0 and an empty name.
        /// </summary>
        [UnityEngine.SerializeField]
        private QuestVariableType m_type = QuestVariableType.ConstValue;

        [UnityEngine.SerializeField]
        private string m_dynamicName = string.Empty;

        [UnityEngine.SerializeField]
        private int m_constValue = 0;
    }
}
