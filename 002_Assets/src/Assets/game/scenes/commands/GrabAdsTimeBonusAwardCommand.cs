/*
 * Hands out the time-based ad bonus. When a bonus is not already available, the player must first
 * watch a rewarded ad; the bonus is then taken, passed through the ad reward box, granted and
 * shown. A cancellation anywhere in the chain is swallowed, so the returned future completes
 * quietly.
 */
using System;
using Assets.game.commands;
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.analytics;
using Assets.game.logic.ads;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;
using Assets.game.logic.adSkinnerBox;

namespace Assets.game.scenes.commands
{
    class GrabAdsTimeBonusAwardCommand
    {
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly AdsTimeBonus m_dailyBonus = Locator.Resolve<AdsTimeBonus>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();
        private readonly AdSkinnerBox _adSkinnerBox = Locator.Resolve<AdSkinnerBox>();

        public Future Execute()
        {
            return Future.Value()
                .Then(() => {
                    // An already available bonus skips the ad; otherwise the rewarded ad must
                    // complete before the watch is reported to analytics and the bonus is taken.
                    if (m_dailyBonus.hasBonus.value)
                    {
                        return Future.Value();
                    }
                    else {
                        return Future.Value()
                            .Then(() => m_ads.ShowAdsTimeBonusRewarded())
                            .Then(() => m_analytics.WatchDailyBonusRewardedAd());
                    }
                })
                .Then(()=> {
                    // Take yields one award, which is passed to PutAward inside an array; the
                    // array PutAward returns is what is then granted and shown.
                    var awards = new[] { m_dailyBonus.Take() };
                    awards = _adSkinnerBox.PutAward(awards);
                    foreach (AwardDef award in awards)
                    {
                        // All awards are granted immediately, before the first grab window opens.
                        new GrantAwardCommand(award).ExecuteImmediate();
                    }
                    return Future.ForEach(awards, (award) =>
                    {
                        string windowTitle = Localization.Localize("YOUR_AWARD");
                        return m_router.OpenGrab(windowTitle, award);
                    });
                })
                .Catch<OperationCanceledException>(ex => { });
        }

        Future ConfirmAlert()
        {
            var title = Localization.Localize("ADSTIMEBONUS_SKIP_POPUP_TITLE");
            var msg = Localization.Localize("ADSTIMEBONUS_SKIP_POPUP_MESSAGE");
            var ok = Localization.Localize("ADSTIMEBONUS_SKIP_POPUP_OK");
            var no = Localization.Localize("ADSTIMEBONUS_SKIP_POPUP_NO");
            return m_router.Alert(title, msg, true, ok, no).Then(button =>
            {
                return button == AlertButton.Positive 
                    ? Future.Value() 
                    : Future.Error(new OperationCanceledException());
            });
        }

        private class NoAdsAvailableException : Exception
        {
        }
    }
}
