/*
 * Logs purchases, rating prompts and ad views to Firebase Analytics under its own lowercase event
 * names, bypassing the base class's Report path. All eight rewarded-ad methods collapse into one
 * watch_rewarded event whose place parameter names the ad slot. Interstitials log
 * watch_interstitial with the caller's place. Every Report overload is empty, so base events not
 * overridden here, such as level or buy events, send nothing.
 */
using Firebase.Analytics;

namespace Assets.game.logic.analytics.firebase
{
    public class FirebaseAnalytics : BaseAnalytics
    {
        private const string EVENT_WATCHINTERSTITIAL = "watch_interstitial";
        private const string EVENT_WATCHREWARDED = "watch_rewarded";
        /// <summary>
        /// Hides the base class's EVENT_PURCHASE, so inside this class the name resolves to
        /// "purchase" rather than "Purchase".
        /// </summary>
        private const string EVENT_PURCHASE = "purchase";
        private const string EVENT_VIRTUALPURCHASE = "virtual_purchase";
        private const string EVENT_TUTORIAL = "tutorial";
        private const string EVENT_RATEUS = "rateus";
        private const string EVENT_RATEUSCANCEL = "rateus_cancel";
        private const string PROP_PLACE = "place";
        private const string PROP_ITEM = "item";
        private const string PROP_RARITY = "rarity";
        private const string PROP_RATE = "rate";

        public override void PurchaseItem(string item, Assets.game.model.item.ItemRarity rarity)
        {
            // All three purchase methods share the purchase event, and only this one adds a rarity
            // parameter.
            Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_PURCHASE, new Parameter(PROP_RARITY, Assets.game.model.item.ItemUtils.GetRarityKey(rarity)), new Parameter(PROP_ITEM, item));
        }

        public override void PurchaseStarterpack(string item)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_PURCHASE, new Parameter(PROP_ITEM, item));
        }

        public override void PurchaseTicket(string item)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_PURCHASE, new Parameter(PROP_ITEM, item));
        }

        public override void RateUsCancelled()
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_RATEUSCANCEL);
        }

        public override void RateUsSetRate(int rate)
        {
            // The rating is passed as a number parameter, not as text.
            Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_RATEUS, new Parameter(PROP_RATE, rate));
        }

        public override void WatchInterstitialAd(string place)
        {
            // The three-argument LogEvent overload logs a single string parameter without building
            // a Parameter.
            Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_WATCHINTERSTITIAL, PROP_PLACE, place);
        }

        /// <summary>
        /// Logs only the place "collection", with no item or rarity.
        /// </summary>
        public override void WatchCollectionRewardedAd(string key, Assets.game.model.item.ItemRarity rarity)
            => WatchRewardedAd("collection");

        public override void WatchDailyBonusRewardedAd()
            => WatchRewardedAd("daily_bonus");

        public override void WatchGameCleaningRewardedAd()
            => WatchRewardedAd("game_cleaning");

        public override void WatchGameDoubleRewardedAd(string level)
        {
            UnityEngine.Debug.LogError("===============WatchGameDoubleRewardedAd====2222");
            WatchRewardedAd("game_double");
        }

        public override void WatchGameReliveRewardedAd(string level)
            => WatchRewardedAd("game_relive");

        /// <summary>
        /// Golden and wooden chests use separate place values, so the two stay apart under the same
        /// event.
        /// </summary>
        public override void WatchGoldenChestRewardedAd(string level)
            => WatchRewardedAd("chest_golden");

        public override void WatchRouletteRewardedAd()
            => WatchRewardedAd("roulette");

        public override void WatchWoodenChestRewardedAd(string level)
            => WatchRewardedAd("chest_wooden");

        /// <summary>
        /// Single path for all rewarded ads. For example, WatchRouletteRewardedAd logs
        /// watch_rewarded with place = "roulette".
        /// </summary>
        private void WatchRewardedAd(string place)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent(EVENT_WATCHREWARDED, PROP_PLACE, place);
        }

        /// <summary>
        /// Empty overloads: base events with no override above, such as LevelStart or BuyItem, end
        /// here and are dropped.
        /// </summary>
        protected override void Report(string evt) { }
        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2) { }
        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3) { }
        protected override void Report(string evt, string p1, string p2) { }
        protected override void Report(string evt, string p1, int p2) { }
        protected override void Report(string evt, string p1, string p2, string p3) { }
        protected override void Report(string evt, string p1, string p2, int p3) { }
        protected override void Report(string evt, string p1, string p2, AnalyticArg arg1) { }
        protected override void Report(string evt, string p1, string p2, string p3, string p4) { }
        protected override void Report(string evt, string p1, string p2, string p3, int p4) { }
        protected override void Report(string evt, string p1, string p2, string p3, AnalyticArg arg1) { }
    }
}
