using DraneTro.Storage;

namespace DraneTro.Quests {
    /// <summary>
    /// Progress of one quest, kept in storage under "quest.&lt;ID&gt;.value/.revealed/.unlocked".
    /// A quest counts property increments only once revealed and until unlocked; reaching the
    /// total unlocks it only when Apply runs, so a caller can hold completion back (e.g. during a
    /// game) and apply it later.
    /// </summary>
    public class Quest
    {
        private readonly QuestSettings m_settings;
        private readonly IStorage m_storage;
        private readonly QuestSystem m_system;
        private readonly string m_valueKey;
        private readonly string m_revealedKey;
        private readonly string m_unlockedKey;

        internal Quest(QuestSettings settings, IStorage storage, QuestSystem system)
        {
            m_settings = settings;
            m_storage = storage;
            m_system = system;
            m_valueKey = "quest." + settings.ID + ".value";
            m_revealedKey = "quest." + settings.ID + ".revealed";
            m_unlockedKey = "quest." + settings.ID + ".unlocked";
        }

        public QuestSettings settings {
            get {
                return m_settings;
            }
        }

        public int value {
            get {
                return m_storage.GetInt(m_valueKey, 0);
            }
        }

        /// <summary>
        /// Read each time: a dynamic total follows its registered variable.
        /// </summary>
        public int total {
            get {
                return m_system.GetVariable(m_settings.total);
            }
        }

        public bool revealed {
            get {
                return m_storage.GetInt(m_revealedKey, 0) != 0;
            }
        }

        public bool unlocked {
            get {
                return m_storage.GetInt(m_unlockedKey, 0) != 0;
            }
        }

        /// <summary>
        /// Makes the quest count increments. Revealing again keeps the progress.
        /// </summary>
        public void Reveal()
        {
            if (revealed) return;

            m_storage.SetInt(m_revealedKey, 1);
            m_storage.SetInt(m_valueKey, 0);
        }

        /// <summary>
        /// Sets the progress and raises QuestSystem.questChanged, even when the value is the same.
        /// </summary>
        public void Update(int value)
        {
            m_storage.SetInt(m_valueKey, value);
            m_system.CheckQuest(this);
        }

        /// <summary>
        /// Unlocks the quest once its value has reached the total; an unlocked quest stays so.
        /// </summary>
        public void Apply()
        {
            if (!unlocked && value >= total)
                m_storage.SetInt(m_unlockedKey, 1);
        }
    }
}
