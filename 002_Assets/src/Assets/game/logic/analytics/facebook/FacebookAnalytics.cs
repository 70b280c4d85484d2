/*
 * Implements IAnalytics directly against the Facebook SDK and sends only a small subset of events;
 * most interface methods have empty bodies. Ticket, item and starter-pack purchases each become a
 * custom app event carrying the item key, and item purchases also carry a rarity key from
 * ItemUtils. Every rewarded-ad method funnels into WatchRewardedAd, which logs the standard
 * unlocked-achievement event tagged with a place name. Purchase logs a Facebook purchase with the
 * price as a float, the currency code and the SKU.
 */
using System.Collections.Generic;
using DraneTro.Advertisements;
using Facebook.Unity;
using Assets.game.logic.analytics;
using Assets.game.model.item;
using UnityEngine;

namespace Assets.game.logic.analytics.facebook
{
    public class FacebookAnalytics : IAnalytics
    {
        public void PurchaseTicket(string item)
        {
            // The null second argument attaches no value to sum, so only the event name and the
            // parameter dictionary are sent.
            FB.LogAppEvent("purchaseTicket", null, new Dictionary<string, object>
            {
                {"key", item},
            });
        }

        public void PurchaseItem(string item, ItemRarity rarity)
        {
            FB.LogAppEvent("purchaseItem", null, new Dictionary<string, object>
            {
                {"rarity", ItemUtils.GetRarityKey(rarity)},
                {"item", item},
            });
        }

        public void PurchaseStarterpack(string item)
        {
            FB.LogAppEvent("purchaseStarterpack", null, new Dictionary<string, object>
            {
                {"key", item},
            });
        }

        /// <summary>
        /// Each rewarded-ad hook only chooses the place string; its level, key or rarity arguments
        /// are not sent.
        /// </summary>
        public void WatchRouletteRewardedAd()
        {
            WatchRewardedAd("roulette");
        }

        public void WatchInterstitialAd(string place)
        {
        }

        public void GameTutorialStarted()
        {
        }

        public void GameTutorialCompleted()
        {
        }

        public void SpinRouletteTicket(int num = 0)
        {
        }

        public void GameTrigger(string name, string step)
        {
        }

        public void SpinRouletteGold(int gold, int num = 0)
        {
        }

        public void GrabCollectionReward(string item, int collectionNum)
        {
        }

        public void GrabDailyBonus()
        {
        }

        public void OpenStore()
        {
        }

        public void OpenPvp()
        {
        }

        /// <summary>
        /// Golden and wooden chests both report as "chest", so the two cannot be told apart in
        /// these events.
        /// </summary>
        public void WatchGoldenChestRewardedAd(string level)
        {
            WatchRewardedAd("chest");
        }

        public void WatchWoodenChestRewardedAd(string level)
        {
            WatchRewardedAd("chest");
        }

        public void WatchGameCleaningRewardedAd()
        {
            WatchRewardedAd("gameCleaning");
        }

        public void WatchCollectionRewardedAd(string key, ItemRarity rarity)
        {
            WatchRewardedAd("collection");
        }

        public void WatchDailyBonusRewardedAd()
        {
            WatchRewardedAd("dailyBonus");
        }

        public void WatchGameDoubleRewardedAd(string level)
        {
            Debug.LogError("===============WatchGameDoubleRewardedAd1111");
            WatchRewardedAd("gameDouble");
        }

        public void WatchGameReliveRewardedAd(string level)
        {
            WatchRewardedAd("gameRelive");
        }

        public void GrabWeekBonus(int day)
        {
        }

        public void RateUsCancelled()
        {
        }

        public void RateUsSetRate(int rate)
        {
        }

        public void OpenChapter(string chapter)
        {
        }

        public void BuyChapter(string chapter)
        {
        }

        public void BuyItem(string item, ItemRarity rarity)
        {
        }

        public void BuyEnergy(string item)
        {
        }

        public void StartupStep(string step, string substep)
        {
        }

        public void LevelStart(string level)
        {
        }

        public void LevelRestart(string level)
        {
        }

        public void LevelCompleted(string level)
        {
        }

        public void LevelRecompleted(string level)
        {
        }

        public void LevelFail(string level)
        {
        }

        public void LevelQuit(string level)
        {
        }

        public void FirstInteraction(string actionId)
        {
        }

        public void PvpLevelStart(string level, int num)
        {
        }

        public void PvpLevelCompleted(string level, int num)
        {
        }

        public void PvpLevelQuit(string level, int num)
        {
        }

        /// <summary>
        /// Rewarded ads are logged under AppEventName.UnlockedAchievement with a value of 1.0, so
        /// each view adds one to the event's summed value. fb_content_type carries the place, e.g.
        /// "roulette" or "gameRelive".
        /// </summary>
        private void WatchRewardedAd(string place)
        {
            FB.LogAppEvent(AppEventName.UnlockedAchievement, 1.0f, new Dictionary<string, object> { { "fb_content_type", place } });
        }

        public void TrackScreenOpen(string screenId)
        {
        }

        public void TrackAdSkinnerBox(int day, int numInDay)
        {
        }

        /// <summary>
        /// The price is cast to float for LogPurchase, and ProductId travels as the SKU parameter.
        /// </summary>
        public void Purchase(AnalyticsProductInfo product)
        {
            var parameters = new Dictionary<string, object>
            {
                {"SKU", product.ProductId},
            };
            FB.LogPurchase((float) product.LocalizedPrice, product.IsoCurrencyCode, parameters);
        }

        /// <summary>
        /// Ad statistics are not forwarded to Facebook.
        /// </summary>
        public void TrackAd(AdRequestStats stats)
        {
        }
    }
}
