/*
 * Formats the current quest from Quests into a title, a description, progress text and a 0-to-1
 * fraction, with each method handling the no-quest case on its own.
 */
using Assets.game.logic.quests;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.helpers {
	class QuestHelper {
		readonly Quests m_quests = Locator.Resolve<Quests>();


		public string GetQuestLocalizedTitle() {
            if (m_quests.currentQuest == null) return string.Empty;

			return "QUEST_TITLE".Localize("current", m_quests.currentQuestNum, "total", m_quests.totalQuestsNum);
		}

        public string GetQuestLocalizedDescription() {
            if (m_quests.currentQuest == null) return "NEW_QUEST_COMING_SOON".Localize();

            return m_quests.currentQuest.settings.localization.Localize();
        }

        public string GetQuestLocalizedProgress() {
			if (m_quests.currentQuest == null) return string.Empty;

            return "QUEST_PROGRESS".Localize("current", m_quests.currentQuestValue, "total", m_quests.currentQuestTotal);
        }

        public float GetQuestProgress01() {
			// With no quest the bar reads full; otherwise it is value over total, so 3 of 4 gives
			// 0.75.
			if (m_quests.currentQuest == null) return 1;

			return (float)m_quests.currentQuestValue / (float)m_quests.currentQuestTotal;
		}

        /// <summary>
        /// Closing is allowed only while a quest is current.
        /// </summary>
        public bool CanClose() {
			return m_quests.currentQuest != null;
		}
	}
}
