/*
 * Claims the week bonus for the current day. The bonus must be ready; the award for that day is
 * then activated, granted, reported to analytics and shown in a grab window. GrabWeekBonusCommand
 * carries no data, and the handler resolves the services it needs.
 */
using DraneTro.Async;
using DraneTro.Unity;
using UnityEngine;
using Assets.game.logic.weekBonus;
using Assets.game.commands;
using Assets.game.logic.analytics;
using DraneTro.Localization;

namespace Assets.game.scenes.commands
{
    public class GrabWeekBonusCommand : ICommand
    {

    }
    
    [CommandHandler(typeof(GrabWeekBonusCommand))]
    public class GrabWeekBonusCommandHandler : ICommandHandler<GrabWeekBonusCommand>, IHasWrapper
    {

        private readonly WeekBonus m_weekBonus = Locator.Resolve<WeekBonus>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();

        public object CreateWrapper()
        {
            return new HandlerWrapper<GrabWeekBonusCommandHandler, GrabWeekBonusCommand>(this);
        }

        public Future Execute(GrabWeekBonusCommand command)
        {
            return Future.Run(() => {
                // Claiming before the bonus is ready throws InvalidOperationException, with the
                // remaining time in its message.
                if (!m_weekBonus.canGetNextBonus.value)
                {
                    throw new System.InvalidOperationException("WeekBonus not ready: left " + m_weekBonus.timeToNextBonus.value);
                }
                // The day is read before ActivateNextBonus, so the award, the analytics call and
                // the window all use the day being claimed.
                var currentDay = m_weekBonus.currentDay.value;
                var award = m_weekBonus.GetAwardByDay(currentDay);
                m_weekBonus.ActivateNextBonus();
                return Future.Value()
                    .Then(() => {
                        return new GrantAwardCommand(award).Execute();
                    })
                .Then(()=> m_analytics.GrabWeekBonus(currentDay))
                .Then(() =>
                {
                    string 
                    windowTitle = Localization.Localize("DAILYBONUS_REWARD_TITLE");
                    return m_router.OpenGrab(windowTitle, award);
                });
            });
            
        }
    }
}
