using UnityEngine;

namespace DraneTro.Achievements
{
    /// <summary>
    /// One achievement: the property that advances it, the steps needed to unlock it, and the
    /// achievements it reveals once unlocked (next carries its value over, revealed start at zero).
    /// </summary>
    [CreateAssetMenu(fileName = "Achievement", menuName = "DraneTro/Achievements/Achievement")]
    public sealed class AchievementSettings : ScriptableObject
    {
        //----------------------------------
        #region Properties
        public string id { get { return m_id; } }
        public string property { get { return m_property; } }
        /// <summary>
        /// Steps needed to unlock.
        /// </summary>
        public int steps { get { return m_steps; } }
        public string[] tags { get { return m_tags; } }
        /// <summary>
        /// Hidden achievements are revealed only by an unlocked achievement that lists them.
        /// </summary>
        public bool hidden { get { return m_hidden; } }
        public AchievementSettings next { get { return m_next; } }
        public AchievementSettings[] revealed { get { return m_revealed; } }
        #endregion

        //----------------------------------
        #region Fields
        [SerializeField]
        private string m_id = string.Empty;
        [SerializeField]
        private string m_property = string.Empty;
        [SerializeField]
        private int m_steps = 1;
        [SerializeField]
        private string[] m_tags = new string[0];
        [SerializeField]
        private bool m_hidden;
        [SerializeField]
        private AchievementSettings m_next;
        [SerializeField]
        private AchievementSettings[] m_revealed = new AchievementSettings[0];
        #endregion
    }
}
