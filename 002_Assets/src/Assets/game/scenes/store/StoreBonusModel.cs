/*
 * View model for the store's ad time-bonus item. It formats the bonus countdown from AdsTimeBonus
 * and reports whether a bonus can be taken. On Open it logs analytics and runs the command that
 * grants the bonus.
 */
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.analytics;
using Assets.game.scenes.commands;
using Assets.game.views.store.items;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using System;

namespace Assets.game.scenes.store
{
      [AttachView("prefabs/store/Bonus Item Template")]
      public class StoreBonusModel : ViewModel, IStoreBonusModel
      {
            private readonly AdsTimeBonus m_bonus = Locator.Resolve<AdsTimeBonus>();
            private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();

            public StoreBonusModel(Key key) : base(key)
            {
            }

            private IAtom<string> m_timeMem;
            public string time => Atom.Of(ref m_timeMem, () =>
            {
                  // The format uses the coarsest unit present. 1:30:15 gives TIME_H_M with hour 1
                  // and min 30; 0:02:05 gives TIME_M_S with 2 and 5; 0:00:45 gives TIME_S.
                  // TotalHours is truncated to int, so 26 hours shows as 26 hours.
                  var time = m_bonus.timeLeft.value;
                  var hours = (int)time.TotalHours;
                  var minutes = time.Minutes;
                  var seconds = time.Seconds;
                  if (hours >= 1) return Localization.Localize("TIME_H_M", "hour", hours, "min", minutes);
                  else if (minutes >= 1) return Localization.Localize("TIME_M_S", "min", minutes, "sec", seconds);
                  return Localization.Localize("TIME_S", "sec", seconds);
            });

            public bool isReady
            {
                  get
                  {
                        return m_bonus.hasBonus.value;
                  }
            }

            public void Open()
            {
                  m_analytics.FirstInteraction("store_grab_bonus");
                  // Only OperationCanceledException is caught here, with an empty handler.
                  new GrabAdsTimeBonusAwardCommand().Execute().Catch<OperationCanceledException>(_ => { });
            }
      }
}
