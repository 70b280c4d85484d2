using System;
using DraneTro.Storage;

namespace DraneTro.Achievements
{
    /// <summary>
    /// Progress of one achievement, kept in the storage under "ach.&lt;id&gt;.*". Every change raises
    /// achievementChanged; currentSteps is the value as of the previous change, so handlers can
    /// tell by how much the value grew.
    /// </summary>
    public sealed class Achievement
    {
        //-----------------------------
        #region Properties
        public AchievementSettings settings { get { return m_settings; } }
        public int value { get { return m_value; } }
        public bool revealed { get { return m_revealed; } }
        public bool unlocked { get { return m_value >= m_settings.steps; } }
        public int currentSteps { get { return m_currentSteps; } }
        #endregion

        //-----------------------------
        #region Constructors
        public Achievement(AchievementSettings settings, IStorage storage)
        {
            m_settings = settings;
            m_storage = storage;

            string prefix = "ach." + settings.id + ".";
            m_valueKey = prefix + "v";
            m_stepsKey = prefix + "s";
            m_revealedKey = prefix + "r";

            m_value = storage.GetInt(m_valueKey);
            m_currentSteps = storage.GetInt(m_stepsKey);
            m_revealed = storage.GetInt(m_revealedKey) != 0;
        }
        #endregion

        //-----------------------------
        #region Methods
        /// <summary>
        /// Marks the achievement revealed and sets its value to initialValue (capped at the steps).
        /// </summary>
        public void Reveal(int initialValue)
        {
            m_revealed = true;
            m_storage.SetInt(m_revealedKey, 1);
            SetValue(Clamp(initialValue));

            RaiseChanged();
        }

        /// <summary>
        /// Adds to the value, capped at the steps. An unrevealed achievement is first offered to the
        /// handlers so they may reveal it; while it stays unrevealed, or once unlocked, increments
        /// are ignored.
        /// </summary>
        public void Increment(int added)
        {
            if (!m_revealed)
            {
                RaiseChanged();
                if (!m_revealed) return;
            }

            if (added <= 0 || unlocked) return;

            SetValue(Clamp(m_value + added));
            RaiseChanged();
        }

        /// <summary>
        /// Clears the progress of an achievement that is not unlocked yet; unlocked ones stay.
        /// </summary>
        public void Reset()
        {
            if (unlocked || m_value == 0) return;

            SetValue(0);
            RaiseChanged();
        }

        private int Clamp(int value)
        {
            return Math.Min(value, m_settings.steps);
        }

        private void SetValue(int value)
        {
            m_value = value;
            m_storage.SetInt(m_valueKey, value);
        }

        private void RaiseChanged()
        {
            if (achievementChanged != null) achievementChanged(this);

            if (m_currentSteps != m_value)
            {
                m_currentSteps = m_value;
                m_storage.SetInt(m_stepsKey, m_currentSteps);
            }
        }
        #endregion

        //---------------------------
        #region Events
        public event AchievementChanged achievementChanged;
        #endregion

        //---------------------------
        #region Fields
        private readonly AchievementSettings m_settings;
        private readonly IStorage m_storage;
        private readonly string m_valueKey;
        private readonly string m_stepsKey;
        private readonly string m_revealedKey;

        private int m_value;
        private int m_currentSteps;
        private bool m_revealed;
        #endregion
    }
}
