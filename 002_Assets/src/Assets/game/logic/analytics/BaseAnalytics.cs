/*
 * Turns each game event into an event name plus a few parameters and passes them to one of the
 * abstract Report overloads, which a subclass implements to send data to its backend. The argument
 * shape picks the overload: a bare event, two or three typed AnalyticArg values, or two to four
 * positional strings with an optional trailing int or AnalyticArg. Most public methods are
 * virtual, so a subclass can skip Report and log directly. GameOver, TrackScreenOpen and
 * TrackAdSkinnerBox are not virtual and always go through Report.
 */
using System;
using System.Globalization;

namespace Assets.game.logic.analytics
{
    public abstract class BaseAnalytics : IAnalytics
    {
        /// <summary>
        /// Event names used by the reporting methods below. The level, PvP, interaction, screen,
        /// skinner-box and iap_purchase events use literal names instead.
        /// </summary>
        protected const string EVENT_STARTUP = "Startup";
        protected const string EVENT_TUTORIAL = "Tutorial";
        protected const string EVENT_TRIGGER = "Trigger";
        protected const string EVENT_WATCHAD = "WatchAd";
        protected const string EVENT_PURCHASE = "Purchase";
        protected const string EVENT_BUY = "Buy";
        protected const string EVENT_SPINROULETTE = "SpinRoulette";
        protected const string EVENT_GRABROULETTEAWARD = "GrabRouletteAward";
        protected const string EVENT_GRABSETAWARD = "GrabSetAward";
        protected const string EVENT_GRABWEEKBONUS = "GrabWeekBonus";
        protected const string EVENT_GAMEOVER = "GameOver";
        protected const string EVENT_GRABDAILYBONUS = "GrabDailyBonus";
        protected const string EVENT_OPENSTORE = "OpenStore";
        protected const string EVENT_OPENPVP = "OpenPvp";
        protected const string EVENT_CHANGESPEED = "ChangeSpeed";
        protected const string EVENT_RATEUS = "RateUs";
        protected const string EVENT_UNLOCKCHAPTER = "UnlockChapter";

        /// <summary>
        /// C# overload resolution on the argument types decides which of these a public method
        /// reaches. Changing a literal's type, for example from an int to a string, silently moves
        /// the call to another overload.
        /// </summary>
        protected abstract void Report(string evt);
        protected abstract void Report(string evt, AnalyticArg arg1, AnalyticArg arg2);
        protected abstract void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3);
        
        /// <summary>
        /// Positional forms: p1 is usually a category key and the later strings narrow it. For
        /// example, BuyItem produces ("Buy", "item", rarity key, item).
        /// </summary>
        protected abstract void Report(string evt, string p1, string p2);
        protected abstract void Report(string evt, string p1, int p2);
        protected abstract void Report(string evt, string p1, string p2, string p3);
        protected abstract void Report(string evt, string p1, string p2, int p3);
        protected abstract void Report(string evt, string p1, string p2, AnalyticArg arg1);
        protected abstract void Report(string evt, string p1, string p2, string p3, string p4);
        protected abstract void Report(string evt, string p1, string p2, string p3, int p4);
        protected abstract void Report(string evt, string p1, string p2, string p3, AnalyticArg arg1);
        
        /// <summary>
        /// Builds a string-tagged argument. intValue stays 0, and GetValue reads only stringValue.
        /// </summary>
        private AnalyticArg Arg(string name, string value)
        {
            return new AnalyticArg
            {
                name = name,
                type = AnalyticArgType.String,
                stringValue = value
            };
        }

        /// <summary>
        /// Builds an int-tagged argument. stringValue stays null, and GetValue returns the boxed
        /// int.
        /// </summary>
        private AnalyticArg Arg(string name, int value)
        {
            return new AnalyticArg
            {
                name = name, 
                type = AnalyticArgType.Int, 
                intValue = value
            };
        }

        public virtual void StartupStep(string step, string substep)
        {
            // Null and empty substeps are treated alike. StartupStep("load", null) gives
            // ("Startup", "step", "load"), while StartupStep("load", "assets") uses the
            // four-string overload and gives ("Startup", "step", "load", "assets").
            if (string.IsNullOrEmpty(substep))
                Report(EVENT_STARTUP, "step", step);
            else
                Report(EVENT_STARTUP, "step", step, substep);
        }

        public virtual void GameTrigger(string level, string step)
        {
            // The level goes in p1 and the step in p2, rather than under a fixed key name as in
            // most other events.
            Report(EVENT_TRIGGER, level, step);
        }

        public virtual void GameTutorialCompleted()
        {
            Report(EVENT_TUTORIAL, "step", "completed");
        }

        public virtual void GameTutorialStarted()
        {
            Report(EVENT_TUTORIAL, "step", "started");
        }

        public virtual void PurchaseStarterpack(string item)
        {
            Report(EVENT_PURCHASE, "starterpack", item);
        }

        public virtual void BuyItem(string item, Assets.game.model.item.ItemRarity rarity)
        {
            // Selects the four-string overload, with the rarity key placed before the item name.
            Report(EVENT_BUY, "item", Assets.game.model.item.ItemUtils.GetRarityKey(rarity), item);
        }

        public virtual void BuyEnergy(string item)
        {
            Report(EVENT_BUY, "energy", item);
        }

        public virtual void PurchaseItem(string item, Assets.game.model.item.ItemRarity rarity)
        {
            // Selects the five-string overload: ("Purchase", "knife", "item", rarity key, item).
            Report(EVENT_PURCHASE, "knife", "item", Assets.game.model.item.ItemUtils.GetRarityKey(rarity), item);
        }

        public virtual void PurchaseTicket(string item)
        {
            Report(EVENT_PURCHASE, "ticket", item);
        }

        public virtual void WatchRouletteRewardedAd()
        {
            Report(EVENT_WATCHAD, "rewarded", "roulette");
        }

        public virtual void WatchInterstitialAd(string place)
        {
            Report(EVENT_WATCHAD, "interstitial", place);
        }

        public virtual void SpinRouletteTicket(int num = 0)
        {
            // Always reports the value 1 under "ticket" through the string-plus-int overload.
            Report(EVENT_SPINROULETTE, "ticket", 1);
        }

        public virtual void SpinRouletteGold(int gold, int num = 0)
        {
            // Reports the amount of gold spent, as an int, under "gold".
            Report(EVENT_SPINROULETTE, "gold", gold);
        }

        /// <summary>
        /// Not virtual, so every subclass reports game over only through its Report(string, string,
        /// int) implementation.
        /// </summary>
        public void GameOver(int flips)
        {
            Report(EVENT_GAMEOVER, "flips", flips);
        }

        public virtual void GrabCollectionReward(string item, int collectionNum)
        {
            // Uses the typed-argument overload so the collection number stays an int and is not
            // turned into text.
            Report(EVENT_GRABSETAWARD, Arg("set", item), Arg("num", collectionNum));
        }

        public virtual void GrabDailyBonus()
        {
            // Bare event with no parameters. OpenStore and OpenPvp below work the same way.
            Report(EVENT_GRABDAILYBONUS);
        }

        public virtual void OpenStore()
        {
            Report(EVENT_OPENSTORE);
        }

        public virtual void OpenPvp()
        {
            Report(EVENT_OPENPVP);
        }

        public virtual void WatchGoldenChestRewardedAd(string level)
        {
            // Golden and wooden chest ads share the path rewarded/chest and differ only in the
            // third string. The level travels as a named AnalyticArg in the trailing slot.
            Report(EVENT_WATCHAD, "rewarded", "chest", "golden", Arg("level", level));
        }

        public virtual void WatchWoodenChestRewardedAd(string level)
        {
            Report(EVENT_WATCHAD, "rewarded", "chest", "wooden", Arg("level", level));
        }

        public virtual void WatchGameCleaningRewardedAd()
        {
            Report(EVENT_WATCHAD, "rewarded", "gameCleaning");
        }

        public virtual void WatchDailyBonusRewardedAd()
        {
            Report(EVENT_WATCHAD, "rewarded", "dailybonus");
        }

        public virtual void WatchGameDoubleRewardedAd(string level)
        {
            UnityEngine.Debug.LogError("===============WatchGameDoubleRewardedAd====3333");
            // Unlike the chest ads, the level here is a positional third string with no name.
            Report(EVENT_WATCHAD, "rewarded", "gamedouble", level);
        }

        public virtual void WatchGameReliveRewardedAd(string level)
        {
            Report(EVENT_WATCHAD, "rewarded", "gamerelive", level);
        }

        public virtual void WatchCollectionRewardedAd(string item, Assets.game.model.item.ItemRarity rarity)
        {
            // The rarity key comes before the item, matching BuyItem and PurchaseItem.
            Report(EVENT_WATCHAD, "rewarded", "item",  Assets.game.model.item.ItemUtils.GetRarityKey(rarity), item);
        }

        public virtual void GrabWeekBonus(int day)
        {
            Report(EVENT_GRABWEEKBONUS, "day", day);
        }

        public virtual void RateUsCancelled()
        {
            Report(EVENT_RATEUS, "rate", "cancel");
        }

        public virtual void RateUsSetRate(int rate)
        {
            // The rating goes out as an int under the same "rate" key that RateUsCancelled fills
            // with the string "cancel", so one key carries two value types.
            Report(EVENT_RATEUS, "rate", rate);
        }

        public virtual void OpenChapter(string chapter)
        {
            Report(EVENT_UNLOCKCHAPTER, "chapter", chapter);
        }

        public virtual void BuyChapter(string chapter)
        {
            Report(EVENT_BUY, "chapter", chapter);
        }

        public virtual void LevelStart(string level)
        {
            // Level lifecycle methods use the literal event "level", with the action as p1 and the
            // level as p2. For example, LevelFail("3") gives ("level", "fail", "3").
            Report("level", "start", level);
        }

        public virtual void LevelRestart(string level)
        {
            Report("level", "restart", level);
        }

        public virtual void LevelCompleted(string level)
        {
            Report("level", "completed", level);
        }

        public virtual void LevelRecompleted(string level)
        {
            Report("level", "recompleted", level);
        }

        public virtual void LevelFail(string level)
        {
            Report("level", "fail", level);
        }

        public virtual void LevelQuit(string level)
        {
            Report("level", "quit", level);
        }

        public virtual void FirstInteraction(string actionId)
        {
            Report("interaction", "action", actionId);
        }

        public virtual void PvpLevelStart(string level, int num)
        {
            // The PvP variants add the int num after the level, which selects the (string, string,
            // string, int) overload.
            Report("level_pvp", "start", level, num);
        }

        public virtual void PvpLevelCompleted(string level, int num)
        {
            Report("level_pvp", "completed", level, num);
        }

        public virtual void PvpLevelQuit(string level, int num)
        {
            Report("level_pvp", "quit", level, num);
        }

        public void TrackScreenOpen(string screenId)
        {
            // Not virtual. Sends the screen id as a named string argument through the
            // two-AnalyticArg overload.
            Report("screen_open", 
                Arg("screen_id", screenId), 
                Arg("", ""));
        }

        public void TrackAdSkinnerBox(int day, int numInDay)
        {
            // Not virtual. Both ints become text through ToString, so day 3 and numInDay 2 arrive
            // as ("adSkinnerBox", "3", "2") through the three-string overload.
            Report("adSkinnerBox", day.ToString(), numInDay.ToString());
        }

        public virtual void Purchase(AnalyticsProductInfo product)
        {
            // The price is formatted with the invariant culture, so 4.99 is always sent as "4.99"
            // and never with a locale's comma separator. A null product throws on the first
            // property read.
            Report("iap_purchase", 
                Arg("sku", product.ProductId), 
                Arg("price", product.LocalizedPrice.ToString(CultureInfo.InvariantCulture)), 
                Arg("currency", product.IsoCurrencyCode));
        }

        public virtual void TrackAd(DraneTro.Advertisements.AdRequestStats stats)
        {
        }
    }

    /// <summary>
    /// A tagged value: type says whether stringValue or intValue is meaningful, and the other field
    /// keeps its default.
    /// </summary>
    public struct AnalyticArg
    {
        public string name;
        public AnalyticArgType type;
        public string stringValue;
        public int intValue;

        public Object GetValue()
        {
            // Returns the int boxed as an object, or the string as it is. Any other type value
            // throws.
            switch (type)
            {
                case AnalyticArgType.Int: return intValue;
                case AnalyticArgType.String: return stringValue;
                default:
                    throw new Exception($"Invalid type {type}");
            }
        }
    }
    
    /// <summary>
    /// Immutable record of a store product. All four values are fixed at construction and exposed
    /// only through getters.
    /// </summary>
    public class AnalyticsProductInfo
    {
        public string ProductAlias { get; }
        public string ProductId { get; }
        /// <summary>
        /// decimal keeps the exact store price, which Purchase formats with the invariant culture.
        /// </summary>
        public decimal LocalizedPrice { get; }
        public string IsoCurrencyCode { get; }

        public AnalyticsProductInfo(string productAlias, string productId, decimal localizedPrice, string isoCurrencyCode)
        {
            ProductAlias = productAlias;
            ProductId = productId;
            LocalizedPrice = localizedPrice;
            IsoCurrencyCode = isoCurrencyCode;
        }
    }
}
