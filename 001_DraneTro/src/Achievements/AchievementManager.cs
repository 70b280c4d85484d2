/*
 * Builds one Achievement per configured entry, finds them by id, passes property increments and
 * tag-based resets to them, and reacts to their changes. Initialize fills m_achievements and
 * subscribes CheckAchievement to each achievement's achievementChanged event, so a change
 * re-checks that achievement. An unrevealed, non-hidden one is revealed, a value above
 * currentSteps raises achievementIncremented, and an unlock reveals the achievements listed under
 * next and revealed. Lookups are linear scans of the array, and the other methods depend on
 * Initialize having filled it; before that they see an empty array and do nothing.
 */
using System;
using System.Linq;
using UnityEngine;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Storage;

namespace DraneTro.Achievements
{
    public sealed class AchievementManager
    {
        //-----------------------------
        #region Properties
        public Achievement[] achievements { get { return m_achievements; } }
        #endregion
        //-----------------------------
        #region Methods
        public Future Initialize(AchievementsSettings settings , IStorage storage)
        {
            return Future.Run(() =>
            {
                // A null settings throws inside the delegate given to Future.Run, not at the call
                // to Initialize.
                if (settings == null) throw new ArgumentNullException("settings");

                m_achievements = new Achievement[settings.achievements.Length];

                for (int i = 0; i < settings.achievements.Length; i++)
                {
                    AchievementSettings achSettings = settings.achievements[i];
                    Achievement ach = new Achievement(achSettings , storage);

                    m_achievements[i] = ach;
                    // With this subscription, any change in an achievement runs CheckAchievement
                    // on it, and that check can in turn reveal other achievements.
                    ach.achievementChanged += CheckAchievement;
                }

                m_log.DebugFormat("Initialized");
            });
        }

        public Achievement GetAchievement(string achievementID)
        {
            int index;
            // A null or unknown id leaves index at -1 and logs a warning, so callers get null
            // back.
            if (!TryGetAchievementIndex(achievementID, out index))
            {
                m_log.WarnFormat("Achievement {0} not exists", achievementID);
                return null;
            }

            return m_achievements[index];
        }

        public void IncrementProperty(string propertyID, int added)
        {
            // The revealed flags are copied before any Increment runs, so the loop can tell an
            // achievement revealed during this call from one that was already revealed.
            bool[] revealed = m_achievements.Select(a => a.revealed).ToArray();
            for (int i = 0; i < m_achievements.Length; i++)
            {
                // One revealed by another achievement during this call keeps the value it got there.
                if (!revealed[i] && m_achievements[i].revealed) continue;

                if (m_achievements[i].settings.property.Equals(propertyID))
                {
                    m_achievements[i].Increment(added);
                }
            }
        }

        public void ResetAchievements(string tag)
        {
            for (int i = 0; i < m_achievements.Length; i++)
            {
                if (m_achievements[i].settings.tags.Contains(tag))
                {
                    m_achievements[i].Reset();
                }
            }
        }

        public void ResetAchievements(params string[] tags)
        {
            // Each tag is handled separately, so an achievement that carries two of the given tags
            // is reset twice.
            for (int i = 0; i < tags.Length; i++)
            {
                ResetAchievements(tags[i]);
            }
        }

        /// <summary>
        /// Iterate over all achievements and update their state
        /// </summary>
        public void CheckAchievements()
        {
            for (int i = 0; i < m_achievements.Length; i++)
            {
                CheckAchievement(m_achievements[i]);
            }
        }

        /// <summary>
        /// Check the achievement's state
        /// </summary>
        /// <param name="achievement">Achievement instance</param>
        public void CheckAchievement(Achievement achievement)
        {
            if (!achievement.revealed)
            {
                // A hidden achievement stays unrevealed and returns here, so it raises no event
                // and reveals nothing until another achievement's unlock reveals it.
                if (achievement.settings.hidden) return;

                achievement.Reveal(0);
            }

            if (achievement.value > achievement.currentSteps)
            {
                if (achievementIncremented != null) achievementIncremented(achievement);
            }

            if (achievement.unlocked)
            {
                // The next achievement starts from this one's value, so progress carries over;
                // achievements listed under revealed start at 0.
                if (achievement.settings.next) CheckRevealed(achievement, achievement.settings.next, achievement.value);
                CheckRevealed(achievement, achievement.settings.revealed, 0);
            }
        }

        private void CheckRevealed(Achievement sender ,AchievementSettings[] achsSettings , int initialValue)
        {
            for (int i = 0; i < achsSettings.Length; i++)
            {
                CheckRevealed(sender , achsSettings[i] , initialValue);
            }
        }

        private void CheckRevealed(Achievement sender , AchievementSettings achSettings, int initialValue)
        {
            // An id in next or revealed that matches no loaded achievement gives null here and is
            // skipped.
            Achievement ach = GetAchievement(achSettings.id);

            // An achievement that is already revealed is not revealed again and keeps its current
            // value.
            if (ach != null && !ach.revealed)
            {
                ach.Reveal(initialValue);
            }
        }

        private bool TryGetAchievementIndex(string achievementID, out int index)
        {
            for (int i = 0; i < m_achievements.Length; i++)
            {
                // The match is ordinal. If ids are duplicated, the first one in the array wins.
                if (m_achievements[i].settings.id.Equals(achievementID, StringComparison.Ordinal))
                {
                    index = i;
                    return true;
                }
            }

            index = -1;
            return false;
        }
        #endregion

        //---------------------------
        #region Events
        public event AchievementChanged achievementIncremented;
        #endregion
        //---------------------------
        #region Fields
        private static ILog m_log = LogManager.GetLogger(typeof(AchievementManager));

        /// <summary>
        /// Starts empty so that methods called before Initialize loop zero times instead of
        /// throwing.
        /// </summary>
        private Achievement[] m_achievements = new Achievement[0];
        #endregion
    }
}
