/*
 * A Unity asset, made from the Create menu, that holds the per-achievement settings
 * AchievementManager.Initialize turns into Achievement objects. The list starts as an empty array,
 * not null.
 */
using UnityEngine;

namespace DraneTro.Achievements
{
    [CreateAssetMenu(fileName = "AchievementsSettings", menuName = "DraneTro/Achievements/Achievements Settings")]
    public sealed class AchievementsSettings : ScriptableObject
    {
        //----------------------------------
        #region Properties
        public AchievementSettings[] achievements { get { return m_achievements; } }
        #endregion

        //----------------------------------
        #region Fields
        [SerializeField, NotNull]
        private AchievementSettings[] m_achievements = new AchievementSettings[0];
        #endregion
    }
}
