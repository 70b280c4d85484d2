using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Logging;
using DraneTro.Storage;

namespace DraneTro.Quests {
    /// <summary>
    /// The quests of QuestSystemSettings, in its order, with their progress in storage. Property
    /// increments go to the revealed, not yet unlocked quests counting that property; every change
    /// is reported through questChanged, and whoever handles it decides when to Apply.
    /// </summary>
    public class QuestSystem
    {
        private static readonly ILog m_log = LogManager.GetLogger(typeof(QuestSystem));

        private readonly Quest[] m_quests;
        private readonly Dictionary<string, Func<int>> m_variables = new Dictionary<string, Func<int>>();

        public event Action<Quest> questChanged;

        public QuestSystem(QuestSystemSettings settings, IStorage storage)
        {
            m_quests = settings.quests.Select(s => new Quest(s, storage, this)).ToArray();
        }

        public Quest[] quests {
            get {
                return m_quests;
            }
        }

        /// <summary>
        /// Null (with a warning) for an unknown id; ids are case-sensitive.
        /// </summary>
        public Quest GetQuest(string id)
        {
            foreach (var quest in m_quests)
            {
                if (string.Equals(quest.settings.ID, id, StringComparison.Ordinal))
                    return quest;
            }

            m_log.WarnFormat("Quest {0} not exists", id);
            return null;
        }

        /// <summary>
        /// Raises questChanged for the quest, so its handler looks at it again (e.g. after a
        /// dynamic total changed).
        /// </summary>
        public void CheckQuest(Quest quest)
        {
            if (questChanged != null) questChanged(quest);
        }

        /// <summary>
        /// Adds to every revealed, locked quest of the property whose filters are all among the
        /// given ones (a quest without filters counts every increment).
        /// </summary>
        public void IncrementProperty(string property, int added, params string[] filters)
        {
            foreach (var quest in m_quests)
            {
                if (quest.settings.property != property || !quest.revealed || quest.unlocked)
                    continue;
                if (!quest.settings.filters.All(filters.Contains))
                    continue;

                quest.Update(quest.value + added);
            }
        }

        /// <summary>
        /// A later registration under the same name replaces the earlier one.
        /// </summary>
        public void RegisterDynamicVariable(string name, Func<int> getter)
        {
            m_variables[name] = getter;
        }

        /// <summary>
        /// The constant, or the registered variable's current value; an unregistered name throws
        /// KeyNotFoundException.
        /// </summary>
        internal int GetVariable(QuestVariableSettings variable)
        {
            if (variable.type == QuestVariableType.ConstValue)
                return variable.constValue;

            return m_variables[variable.dynamicName]();
        }
    }
}
