/*
 * Finishes the current quest: awards are granted and shown, the quest is advanced, and a locked
 * quest can optionally be bought outright for gold. Execute picks a branch from the current
 * quest's state and from m_tryBuyCompletion. SetTryBuyCompletion sets that flag and returns the
 * command, so it can be chained before Execute. Any OperationCanceledException, whether from a
 * declined skip or from too little gold, is swallowed, so the returned future still completes.
 */
using System;
using DraneTro.Async;
using DraneTro.Unity;
using UnityEngine;
using Assets.game.model.shared.award;
using Assets.game.logic.quests;
using Assets.game.commands;
using Assets.game.logic.account;
using Localization = DraneTro.Localization;

namespace Assets.game.scenes.commands
{
    sealed class CompleteQuestCommand
    {
        private readonly IAppRouter m_router;
        private readonly Quests m_quests = Locator.Resolve<Quests>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private bool m_tryBuyCompletion = false;

        public CompleteQuestCommand(IAppRouter router)
        {
            m_router = router;
        }

        public CompleteQuestCommand SetTryBuyCompletion(bool value)
        {
            m_tryBuyCompletion = value;
            return this;
        }

        public Future Execute()
        {
            return Future.Run(() =>
            {
                if (m_quests.currentQuest == null)
                {
                    return Future.Value();
                }
                else
                {
                    // Four outcomes: with no current quest, or with a locked quest and the flag
                    // unset, nothing happens. A locked quest with the flag set runs Buy and then
                    // Unlock(false), so a bought completion grants no quest gold. An unlocked
                    // quest runs Unlock(true).
                    if (!m_quests.currentQuest.unlocked)
                    {
                        if (m_tryBuyCompletion)
                        {
                            return Future.Value()
                                .Then(() => Buy())
                                .Then(() => Unlock(false));
                        }
                        else
                        {
                            return Future.Value();
                        }
                    }
                    else
                    {
                        return Unlock(true);
                    }
                        
                }               
            }).Catch<OperationCanceledException>(ex => { });
        }

        /// <summary>
        /// Shows the completed screen, grants and shows any extra awards, optionally shows and
        /// grants the completion gold, then calls NextQuest and shows the next-quest screen only if
        /// a current quest exists afterwards.
        /// </summary>
        Future Unlock(bool grantAwardGold)
        {
            // Read once at the start, before NextQuest runs.
            int awardGold = m_quests.questCompleteGold;
            return Future.Value()
                .Then(() => m_router.ShowQuestCompleted())
                .Then(()=>
                {
                    if (!m_quests.currentHasExtraAward)
                    {
                        return Future.Value();
                    }
                    else {
                        // Every extra award is granted before any of their grab windows opens.
                        return Future.Value()
                        .Then(() => Future.ForEach(m_quests.currentExtraAward, award => new GrantAwardCommand(award).Execute()))
                        .Then(() => Future.ForEach(m_quests.currentExtraAward, award => OpenQuestAwardGrab(award)));
                    }
                })
                .Then(()=>
                {
                    if (!grantAwardGold)
                    {
                        return Future.Value();
                    }
                    else
                    {
                        // Unlike the extra awards, the gold grab window is shown before the gold
                        // is granted; both steps use the amount captured at the start.
                        return Future.Value()
                            .Then(() => OpenQuestAwardGrab(AwardDef.NewGoldAward(awardGold)))
                            .Then(()=> new GrantAwardCommand(AwardDef.NewGoldAward(awardGold)).Execute());
                    }

                })

                .Then(() => m_quests.NextQuest())
                .Then(() => {
                    if (m_quests.currentQuest == null)
                    {
                        return Future.Value();
                    }
                    else
                    {
                        return m_router.ShowQuestNext();
                    }
                });
        }

        /// <summary>
        /// Asks whether to skip the quest for m_quests.skipQuestGold. Declining throws
        /// OperationCanceledException. With too little gold, for example a cost of 50 against 30
        /// gold, a no-gold alert is shown and the same exception is thrown after it. Otherwise the
        /// quest is marked complete and the gold is taken, with no further dialog.
        /// </summary>
        Future Buy()
        {
            return Future.Run(() =>
            {  
                var goldAmount = m_quests.skipQuestGold;

                return AlertSkipForGold(goldAmount)
                    .Then(button =>
                    {
                        if (button != AlertButton.Positive) throw new OperationCanceledException();
                        if (m_account.gold < goldAmount)
                        {
                            return AlertNoGold().Then(() =>
                            {
                                throw new OperationCanceledException();
                            });
                        }
                        else
                        {
                            m_quests.CompleteQuest();
                            m_account.TakeGold(goldAmount);
                            return Future.Value();
                        }
                    });
            });
        }

        Future OpenQuestAwardGrab(AwardDef award)
        {
            return m_router.OpenGrab(Localization.Localization.Localize("QUEST_COMPLETED"), award, false);
        }

        Future<AlertButton> AlertSkipForGold(int skipGold)
        {
            var title = Localization.Localization.Localize("QUEST_SKIP_POPUP_TITLE");
            var message = Localization.Localization.Localize("QUEST_SKIP_POPUP_DESC", "num", skipGold);
            var ok = Localization.Localization.Localize("QUEST_SKIP_POPUP_OK");
            var no = Localization.Localization.Localize("QUEST_SKIP_POPUP_NO");
            return m_router.Alert(title, message, true, ok, no);
        }

        /// <summary>
        /// Only an OK label is given, and the button result is not examined; Buy cancels after this
        /// alert whatever is pressed.
        /// </summary>
        Future AlertNoGold()
        {
            var title = Localization.Localization.Localize("QUEST_SKIP_POPUP_TITLE");
            var message = Localization.Localization.Localize("QUEST_SKIP_POPUP_NO_GOLD_DESC");
            var ok = Localization.Localization.Localize("QUEST_SKIP_POPUP_NO_GOLD_OK");
            return m_router.Alert(title, message, true, ok, null);
        }
    }
}
