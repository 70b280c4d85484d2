/*
 * Defines the player account contract: balances, owned and active items, progress and flags. Most
 * properties are atoms, and several of them wrap ObscuredInt or ObscuredBool from the anti-cheat
 * library. pvpLevelsStarted and rouletteSpined are the mutable ones. Changes go through methods
 * such as TakeGold, AddAward and ActivateKnife, and per-level data is stored and read by level key
 * through SaveDataForLevel and GetDataForLevel.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DraneTro.Async;

namespace Assets.game.logic.account
{
	/// <summary>
	/// Ways of paying for a roulette spin; IncrementSpinGoldFee takes one of them.
	/// </summary>
	public enum SpinType
	{
		Gold,
		Tickets,
		Free
	}

	public interface IAccount
	{
		/// <summary>
		/// bestScore, gold, tickets and rating are plain ints, not atoms, so a read gives the value
		/// at that moment.
		/// </summary>
		int bestScore { get; }
		int gold { get; }
		int tickets { get; }
		IAtom<ObscuredInt> spinGoldFee { get; }
		IAtom<ObscuredInt> spinTicketsFee { get; }
		IAtom<ObscuredInt> canSpinCount { get; }
		int rating { get; }
		IAtom<ObscuredBool> adsDisabled { get; }
		IAtom<string> activeKnife { get; }
		IAtom<string> activeCharacter { get; }
		IAtom<string> activeBox { get; }
		IAtom<string[]> knives { get; }
		IAtom<string[]> characters { get; }
		IAtom<string[]> boxes { get; }
		IAtom<string[]> levels { get; }
		IAtom<string[]> chapters { get; }
		IAtom<string[]> grabbedSets { get; }
		IAtom<string> userName { get; }
		IMutableAtom<ObscuredInt> pvpLevelsStarted { get; }
		IMutableAtom<ObscuredInt> rouletteSpined { get; }

		string ValidateUserName(string userName);
		void SetUserName(string userName);
		void AddRating(int rating);
		void ActivateKnife(string knife);
		void ActivateCharacter(string character);
		void ActivateBox(string box);
		void TakeTicket(int amount);
		void TakeGold(int amount);
		void GiveFlipReward(int gold, int score);
		void AddAward(model.shared.award.AwardDef awardDef);
		void DecrementTicket(int tickets);
		void DecrementGold(int gold);
		void AddChapter(string chapter);
		void AddPvPVisit(int count);
		void SaveDataForLevel(string level, LevelData data);
		LevelData GetDataForLevel(string level);
		void AddLevel(string level);
		void DisableAds();
		void EnableAds();
		void GrabSet(string key);
		void IncrementSpinGoldFee(SpinType spinType);
	}
}
