/*
 * Declares the analytics event sink. Each method returns void and records one kind of event:
 * purchases, rewarded and interstitial ads, roulette spins, bonuses, tutorial steps, level and PvP
 * level lifecycle, screen opens and rating prompts. Callers pass in the event details and get
 * nothing back. AnalyticArgType names two argument kinds, String and Int.
 */
using DraneTro.Advertisements;
using Assets.game.model.item;
using Assets.game.model.shared.award;

namespace Assets.game.logic.analytics
{
  public enum AnalyticArgType
  {
    String,
    Int
  }

  public interface IAnalytics
  {
    void PurchaseTicket(string item);
    void PurchaseItem(string item, ItemRarity rarity);
    void PurchaseStarterpack(string item);
		void WatchRouletteRewardedAd();
    void WatchInterstitialAd(string place);
    void GameTutorialStarted();
    void GameTutorialCompleted();
    /// <summary>
    /// num defaults to 0; SpinRouletteGold gives num the same default after its gold argument.
    /// </summary>
    void SpinRouletteTicket(int num = 0);
    void GameTrigger(string name, string step);
    void SpinRouletteGold(int gold, int num = 0);
		void GrabCollectionReward(string item, int collectionNum);
		void GrabDailyBonus();
		void OpenStore();
		void OpenPvp();
		void WatchGoldenChestRewardedAd(string level);
		void WatchWoodenChestRewardedAd(string level);
		void WatchGameCleaningRewardedAd();
		void WatchCollectionRewardedAd(string key, ItemRarity rarity);
		void WatchDailyBonusRewardedAd();
		void WatchGameDoubleRewardedAd(string level);
		void WatchGameReliveRewardedAd(string level);
		void GrabWeekBonus(int day);
		void RateUsCancelled();
    void RateUsSetRate(int rate);
    void OpenChapter(string chapter);
    void BuyChapter(string chapter);
    void BuyItem(string item, ItemRarity rarity);
    void BuyEnergy(string item);
		void StartupStep(string step, string substep);
		void LevelStart(string level);
		void LevelRestart(string level);
		void LevelCompleted(string level);
    void LevelRecompleted(string level);
		void LevelFail(string level);
		void LevelQuit(string level);
		void FirstInteraction(string actionId);
		void PvpLevelStart(string level, int num);
		void PvpLevelCompleted(string level, int num);
		void PvpLevelQuit(string level, int num);
		void TrackScreenOpen(string screenId);
		void TrackAdSkinnerBox(int day, int numInDay);
		/// <summary>
		/// Purchase and TrackAd take whole info objects instead of separate field arguments.
		/// </summary>
		void Purchase(AnalyticsProductInfo product);
    void TrackAd(AdRequestStats stats);
  }
}
