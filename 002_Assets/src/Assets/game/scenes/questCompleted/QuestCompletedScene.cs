/*
 * Shows a quest-completed screen with the current quest's localized title and only the settings
 * button in the header, then leaves it without any input.
 */
using System;
using Assets.game.model.levels;
using Assets.game.model.quests;
using Assets.game.scenes.collection;
using Assets.game.scenes.helpers;
using Assets.game.views.questCompleted;
using DraneTro.Arch;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.questCompleted
{
	internal class QuestCompletedScene : SingleViewScene<QuestCompletedView, QuestCompletedViewModel>
	{
		private readonly QuestHelper m_questHelper = new QuestHelper();

		public QuestCompletedScene()
		{
			SetHeader(new HeaderState
						  {
							      back = false,
							      gold = false,
							      ticket = false,
							      settings = true
						  });

			CreateView(Defines.UI.QuestCompleted, new QuestCompletedViewModel
												  {
													  questTitle = Atom.Func(()=>m_questHelper.GetQuestLocalizedTitle()),
												  });

			// The scene routes back by itself 2 seconds after construction.
			Timer.Delayed(2f, () => router.RouteBack(this));
		}
	}
}
