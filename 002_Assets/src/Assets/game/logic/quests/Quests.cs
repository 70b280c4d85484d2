/*
 * Leads the player through the quest system's quests in array order, one at a time. It tracks the
 * current quest by a stored id, its best progress value, and a skip price that grows with each
 * CompleteQuest call. Between OnGameStart and OnGameEnd, quest changes only update the best value
 * and are not applied. At game end the current quest is checked again. The constructor registers
 * the BetterScore variable and the change handler, then picks a quest if none is stored.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DraneTro.Async;
using DraneTro.Quests;
using DraneTro.Storage;
using DraneTro.Unity;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.model.quests;
using Assets.game.model.shared.award;
using UnityEngine;

namespace Assets.game.logic.quests
{
	public class Quests
	{
		public int questCompleteGold { get { return m_def.awardGold; } }
		public int skipQuestGold { get { return m_skipQuestGoldPrice.value; } }
		public int currentQuestNum
		{
			get
			{
				EnsureCurrentQuest();
				// The position is 1-based, so the third quest in the array gives 3.
				return Array.IndexOf(m_system.quests, currentQuest) + 1;
			}
		}
		public int totalQuestsNum { get { return m_system.quests.Length; } }

		public Quest currentQuest
		{
			get
			{
				string id = m_questId.value;
				// A null or empty id means no current quest. That is the state NextQuest leaves
				// once no quest has unlocked set to false.
				return string.IsNullOrEmpty(id) ? null : m_system.GetQuest(id);
			}
		}
		
		public int currentQuestValue
		{
			get
			{
				EnsureCurrentQuest();
				return m_questBestValue.value;
			}
		}
		public int currentQuestTotal
		{
			get
			{
				EnsureCurrentQuest();
				return currentQuest.total;
			}
		}
		public bool currentHasExtraAward
		{
			get
			{
				EnsureCurrentQuest();
				return m_def.extraAwards.ContainsKey(m_questId.value);
			}
		}
		/// <summary>
		/// Callers should check currentHasExtraAward first, since this reads the extra-award entry
		/// for the current id directly.
		/// </summary>
		public AwardDef[] currentExtraAward
		{
			get
			{
				EnsureCurrentQuest();
				return m_def.extraAwards[m_questId.value];
			}
		}

		private readonly QuestSystem m_system = Locator.Resolve<QuestSystem>();
		private readonly IStorage m_storage = Locator.Resolve<IStorage>();
		private readonly IAccount m_account = Locator.Resolve<IAccount>();
		private readonly QuestsDef m_def;
		
		private IMutableAtom<ObscuredInt> m_skipQuestGoldPrice;
		private IMutableAtom<ObscuredInt> m_questBestValue;
		private IMutableAtom<string> m_questId;
		/// <summary>
		/// True outside a game, so quest changes are applied straight away.
		/// </summary>
		private bool m_approve = true;

		public Quests(QuestsDef def)
		{
			m_def = def;

			m_skipQuestGoldPrice = AtomStorage.IntValue(m_storage, "qst.sgp", m_def.skipGold);
			m_questBestValue = AtomStorage.IntValue(m_storage, "qst.best", 0);			
			m_questId = AtomStorage.StringValue(m_storage, "qst.q", null);

			// BetterScore resolves to one more than the account's best score, so a quest using it
			// needs a new record.
			m_system.RegisterDynamicVariable(QuestDefines.DynamicVariables.BetterScore, () => m_account.bestScore + 1);
			m_system.questChanged += OnQuestChanged;

			// A new quest is chosen only when none is stored. The check that follows runs on
			// either the stored quest or the new one.
			if (currentQuest == null)
				NextQuest();
			if (currentQuest != null)
				m_system.CheckQuest(currentQuest);
		}

		/// <summary>
		/// Returns the first quest, in enumeration order, whose extra awards include an award equal
		/// to def by AwardDef.Equals.
		/// </summary>
		public bool IsQuestExtraAward(AwardDef def, out string questId)
		{
			foreach (var kvp in m_def.extraAwards)
			{
				if (kvp.Value.Any(a => a.Equals(def)))
				{
					questId = kvp.Key;
					return true;
				}
			}
			questId = null;
			return false;
		}

		public void OnGameStart()
		{
			m_approve = false;
			// Takes a snapshot of the quest's value at game start. OnQuestChanged then only raises
			// it.
			if (currentQuest != null)
				m_questBestValue.value = currentQuest.value;
		}

		public void OnGameEnd()
		{
			m_approve = true;
            if (currentQuest != null)
                m_system.CheckQuest(currentQuest);
		}

		private void OnQuestChanged(Quest quest)
		{
			if (quest == currentQuest)
				m_questBestValue.value = Math.Max(m_questBestValue.value, quest.value);
			// During a game m_approve is false, so Apply is held back until OnGameEnd runs
			// CheckQuest again.
			if (m_approve)
				quest.Apply();
		}

		private void EnsureCurrentQuest() { if (currentQuest == null) throw new InvalidOperationException("No current quest"); }

		public void NextQuest()
		{
			// A current quest cannot be left while its unlocked flag is still false.
			if (currentQuest != null && !currentQuest.unlocked)
				throw new InvalidOperationException();

			// Reveals and selects the first quest whose unlocked flag is false. If every quest has
			// it set, the current id and best value are cleared.
			foreach (var quest in m_system.quests)
			{
				if (quest.unlocked == false)
				{
					quest.Reveal();
					m_questId.value = quest.settings.ID;
					m_questBestValue.value = quest.value;
					return;
				}
			}
			m_questId.value = null;
			m_questBestValue.value = 0;
		}

		public void CompleteQuest()
		{
			if (currentQuest == null) throw new InvalidOperationException();
			// Pushes progress to the quest total. The skip price then grows: skipGold 100 with a
			// progression of 50 costs 150 after one call.
			currentQuest.Update(currentQuest.total);
			m_skipQuestGoldPrice.value += m_def.skipGoldProgression;
		}
	}
}
