/*
 * Opens the rate-us dialog and records the rating it returns, or the cancellation, in analytics
 * and in RateUs.
 */
using DraneTro.Async;
using DraneTro.Unity;
using Assets.game.logic.analytics;
using Assets.game.logic.rateUs;
using UnityEngine;
using DraneTro.Config;

namespace Assets.game.scenes.commands
{
    class ShowRateUsCommand
    {
        private readonly IAppRouter m_router;
        private readonly AppSettings m_appSettings = Locator.Resolve<AppSettings>();
        private readonly RateUs m_rateUs = Locator.Resolve<RateUs>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();

        public ShowRateUsCommand(IAppRouter router)
        {
            m_router = router;
        }

        public Future Execute()
        {
            return Future.Run(()=> {
                // A null rating means the dialog was dismissed: it is logged as cancelled and
                // RateUs is told. Every rating is logged, but only a 5 marks the prompt as done
                // and opens the store page; a 4, for example, is only logged.
                return m_router.OpenRateUs().Then(rating => {
                    if (rating.HasValue)
                    {
                        m_analytics.RateUsSetRate(rating.Value);
                        if (rating.Value == 5)
                        {
                            m_rateUs.OnRateUs();
                            Application.OpenURL(m_appSettings.storeUrl);
                        }                        
                    }
                    else
                    {
                        m_analytics.RateUsCancelled();
                        m_rateUs.OnRateUsCancel();
                    }
                });
            });
            
        }
    }
}
