/*
 * Broadcasts each IAnalytics call to every backend in a list, so game code reports once and
 * reaches several sinks. Each method loops over the same list in its stored order and passes its
 * arguments through unchanged. Calls are synchronous and unguarded: an exception from one sink
 * ends the loop, and later sinks miss that event.
 */
using System.Collections.Generic;

namespace Assets.game.logic.analytics
{
    public class MultiAnalytics : IAnalytics
    {
        /// <summary>
        /// Held by reference, not copied, so adding or removing entries in the caller's list later
        /// changes which sinks receive events. A null list makes every method throw on its first
        /// loop.
        /// </summary>
        private readonly IList<IAnalytics> _analytics;
        
        /// <summary>
        /// List order is the order in which sinks are called. This matters when a sink throws or
        /// has side effects.
        /// </summary>
        public MultiAnalytics(IList<IAnalytics> analytics)
        {
            _analytics = analytics;
        }

        public void StartupStep(string step, string substep)
        {
            // substep is forwarded as it is. BaseAnalytics sinks treat null and empty alike and
            // choose the shorter Startup report.
            foreach (var analytic in _analytics) analytic.StartupStep(step, substep);
        }

        public void BuyChapter(string chapter)
        {
            foreach (var analytic in _analytics) analytic.BuyChapter(chapter);
        }

        public void BuyItem(string item, Assets.game.model.item.ItemRarity rarity)
        {
            foreach (var analytic in _analytics) analytic.BuyItem(item, rarity);
        }

        public void GameTrigger(string name, string step)
        {
            // name arrives as the sink's level parameter. BaseAnalytics sends it as p1 of the
            // Trigger event.
            foreach (var analytic in _analytics) analytic.GameTrigger(name, step);
        }

        public void GameTutorialCompleted()
        {
            foreach (var analytic in _analytics) analytic.GameTutorialCompleted();
        }

        public void GameTutorialStarted()
        {
            foreach (var analytic in _analytics) analytic.GameTutorialStarted();
        }

        public void GrabCollectionReward(string item, int collectionNum)
        {
            foreach (var analytic in _analytics) analytic.GrabCollectionReward(item, collectionNum);
        }

        /// <summary>
        /// Parameterless events still reach every sink. Whether anything is sent depends on each
        /// sink's Report implementation.
        /// </summary>
        public void GrabDailyBonus()
        {
            foreach (var analytic in _analytics) analytic.GrabDailyBonus();
        }

        public void GrabWeekBonus(int day)
        {
            foreach (var analytic in _analytics) analytic.GrabWeekBonus(day);
        }

        public void OpenChapter(string chapter)
        {
            foreach (var analytic in _analytics) analytic.OpenChapter(chapter);
        }

        public void OpenPvp()
        {
            foreach (var analytic in _analytics) analytic.OpenPvp();
        }

        public void OpenStore()
        {
            foreach (var analytic in _analytics) analytic.OpenStore();
        }

        public void PurchaseItem(string item, Assets.game.model.item.ItemRarity rarity)
        {
            foreach (var analytic in _analytics) analytic.PurchaseItem(item, rarity);
        }

        public void PurchaseStarterpack(string item)
        {
            foreach (var analytic in _analytics) analytic.PurchaseStarterpack(item);
        }

        public void PurchaseTicket(string item)
        {
            foreach (var analytic in _analytics) analytic.PurchaseTicket(item);
        }

        /// <summary>
        /// FirebaseAnalytics logs rateus_cancel here, while BaseAnalytics-based sinks report RateUs
        /// with rate set to "cancel".
        /// </summary>
        public void RateUsCancelled()
        {
            foreach (var analytic in _analytics) analytic.RateUsCancelled();
        }

        public void RateUsSetRate(int rate)
        {
            foreach (var analytic in _analytics) analytic.RateUsSetRate(rate);
        }

        public void SpinRouletteGold(int gold, int num = 0)
        {
            // num is forwarded explicitly, so the sink's own default for num never applies.
            foreach (var analytic in _analytics) analytic.SpinRouletteGold(gold, num);
        }

        public void SpinRouletteTicket(int num = 0)
        {
            // num is passed on explicitly, even when the caller relied on this method's default of
            // 0.
            foreach (var analytic in _analytics) analytic.SpinRouletteTicket(num);
        }

        public void WatchCollectionRewardedAd(string key, Assets.game.model.item.ItemRarity rarity)
        {
            // key is the item name. BaseAnalytics puts it after the rarity key, while
            // FirebaseAnalytics logs only the place "collection".
            foreach (var analytic in _analytics) analytic.WatchCollectionRewardedAd(key, rarity);
        }

        public void WatchDailyBonusRewardedAd()
        {
            foreach (var analytic in _analytics) analytic.WatchDailyBonusRewardedAd();
        }

        public void WatchGameCleaningRewardedAd()
        {
            foreach (var analytic in _analytics) analytic.WatchGameCleaningRewardedAd();
        }

        public void WatchGameDoubleRewardedAd(string level)
        {
            UnityEngine.Debug.LogError("===============WatchGameDoubleRewardedAd====4444");
            foreach (var analytic in _analytics) analytic.WatchGameDoubleRewardedAd(level);
        }

        public void WatchGameReliveRewardedAd(string level)
        {
            foreach (var analytic in _analytics) analytic.WatchGameReliveRewardedAd(level);
        }

        public void WatchGoldenChestRewardedAd(string level)
        {
            foreach (var analytic in _analytics) analytic.WatchGoldenChestRewardedAd(level);
        }

        /// <summary>
        /// place is passed unchanged. FirebaseAnalytics logs it as the place parameter of
        /// watch_interstitial.
        /// </summary>
        public void WatchInterstitialAd(string place)
        {
            foreach (var analytic in _analytics) analytic.WatchInterstitialAd(place);
        }

        public void WatchRouletteRewardedAd()
        {
            foreach (var analytic in _analytics) analytic.WatchRouletteRewardedAd();
        }

        public void WatchWoodenChestRewardedAd(string level)
        {
            foreach (var analytic in _analytics) analytic.WatchWoodenChestRewardedAd(level);
        }

        public void LevelStart(string level)
        {
            // Level events fan out to sinks that handle them very differently. For example,
            // UnityAnalytics calls AnalyticsEvent.LevelStart, while FirebaseAnalytics ends in its
            // empty Report.
            foreach (var analytic in _analytics) analytic.LevelStart(level);
        }

        public void LevelRestart(string level)
        {
            foreach (var analytic in _analytics) analytic.LevelRestart(level);
        }

        public void LevelCompleted(string level)
        {
            foreach (var analytic in _analytics) analytic.LevelCompleted(level);
        }

        public void LevelRecompleted(string level)
        {
            foreach (var analytic in _analytics) analytic.LevelRecompleted(level);
        }

        public void LevelFail(string level)
        {
            foreach (var analytic in _analytics) analytic.LevelFail(level);
        }

        public void LevelQuit(string level)
        {
            foreach (var analytic in _analytics) analytic.LevelQuit(level);
        }

        public void FirstInteraction(string actionId)
        {
            foreach (var analytic in _analytics) analytic.FirstInteraction(actionId);
        }

        public void PvpLevelStart(string level, int num)
        {
            // num reaches every sink, but UnityAnalytics sends only the level name in its custom
            // event.
            foreach (var analytic in _analytics) analytic.PvpLevelStart(level, num);
        }

        public void PvpLevelCompleted(string level, int num)
        {
            foreach (var analytic in _analytics) analytic.PvpLevelCompleted(level, num);
        }

        public void PvpLevelQuit(string level, int num)
        {
            foreach (var analytic in _analytics) analytic.PvpLevelQuit(level, num);
        }

        public void BuyEnergy(string item)
        {
            foreach (var analytic in _analytics) analytic.BuyEnergy(item);
        }
        
        public void TrackScreenOpen(string screenId)
        {
            // TrackScreenOpen is not virtual in BaseAnalytics, so every sink built on it handles
            // this call through its Report overload.
            foreach (var analytic in _analytics) analytic.TrackScreenOpen(screenId);
        }

        public void TrackAdSkinnerBox(int day, int numInDay)
        {
            foreach (var analytic in _analytics) analytic.TrackAdSkinnerBox(day, numInDay);
        }

        public void Purchase(AnalyticsProductInfo product)
        {
            // The same product instance goes to each sink in turn. Its getter-only properties keep
            // one sink from changing it for the next.
            foreach (var analytic in _analytics) analytic.Purchase(product);
        }

        public void TrackAd(DraneTro.Advertisements.AdRequestStats stats)
        {
            foreach (var analytic in _analytics) analytic.TrackAd(stats);
        }
    }
}
