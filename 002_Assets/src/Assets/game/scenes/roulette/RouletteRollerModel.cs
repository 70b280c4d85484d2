/*
 * Chooses the awards shown on a spinning roulette strip. A caller sets the winning award with
 * SetReward, or Roll resets it to a zero gold award and raises the roll event. Then GetRandomItem
 * is called for each filler cell. Filler picks come only from categories and items for which some
 * roulette-visible item the account does not yet own remains, and they are redrawn a few times to
 * avoid the winner and recent picks. Cell models come from a pool that ReuseModel refills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.logic.roulette;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.views.roulette;
using DraneTro.resources;
using DraneTro.Unity;
using Random = UnityEngine.Random;

namespace Assets.game.scenes.roulette
{
	class RouletteRollerModel : IRouletteRollerModel
	{
		private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
		private readonly IAccount m_account = Locator.Resolve<IAccount>();
		private readonly Roulette m_roulette = Locator.Resolve<Roulette>();

		public event Action roll;

		public Action onRollBegin = null;
		public Action onRollEnd = null;
		private SpinRewardHumanComparer m_rewardComparer = new SpinRewardHumanComparer();
		/// <summary>
		/// Recent filler rewards, emptied on every Roll. The size check in GetRandomItem caps it at
		/// six: at six entries one is dequeued before the enqueue, while at five none is.
		/// </summary>
		private Queue<AwardDef> m_lastRewards = new Queue<AwardDef>();
		private Queue<RouletteRollerItemModel> m_modelsPool = new Queue<RouletteRollerItemModel>();

		private AwardDef m_winnedReward;
		private RouletteRollerItemModel m_winnedItemModel;

		/// <summary>
		/// Each list holds items flagged visibleInRoulette that the account does not already own.
		/// </summary>
		private DraneTro.Async.IAtom<IEnumerable<ItemDef>> m_visibleKnives;
		private DraneTro.Async.IAtom<IEnumerable<ItemDef>> m_visibleCharacters;
		private DraneTro.Async.IAtom<IEnumerable<ItemDef>> m_visibleBoxes;

		private Dictionary<string, DraneTro.Async.IAtom<IEnumerable<ItemDef>>> m_visibleKnivesByRarity;
		private Dictionary<string, DraneTro.Async.IAtom<IEnumerable<ItemDef>>> m_visibleCharactersByRarity;
		private Dictionary<string, DraneTro.Async.IAtom<IEnumerable<ItemDef>>> m_visibleBoxesByRarity;

		public RouletteRollerModel()
		{
			m_visibleKnives = DraneTro.Async.Atom.Func(() => from k in m_itemRepo.GetKnives() where k.visibleInRoulette where !m_account.HasKnife(k.key) select k);
			m_visibleCharacters = DraneTro.Async.Atom.Func(() => from k in m_itemRepo.GetCharacters() where k.visibleInRoulette where !m_account.HasCharacter(k.key) select k);
			m_visibleBoxes = DraneTro.Async.Atom.Func(() => from k in m_itemRepo.GetBoxes() where k.visibleInRoulette where !m_account.HasBox(k.key) select k);

			ItemRarity[] rarities = ItemUtils.AllItemRarities;
			m_visibleKnivesByRarity = new Dictionary<string, DraneTro.Async.IAtom<IEnumerable<ItemDef>>>();
			m_visibleCharactersByRarity = new Dictionary<string, DraneTro.Async.IAtom<IEnumerable<ItemDef>>>();
			m_visibleBoxesByRarity = new Dictionary<string, DraneTro.Async.IAtom<IEnumerable<ItemDef>>>();
			// Each rarity key maps to a filter over the matching visible list. RouletteItem.rarity
			// strings index these maps, so a rarity string with no entry throws
			// KeyNotFoundException. The local rarity is declared inside the loop so each lambda
			// captures its own value.
			for (int i = 0; i < rarities.Length; i++)
			{
				ItemRarity rarity = rarities[i];
				m_visibleKnivesByRarity.Add(ItemUtils.GetRarityKey(rarity), DraneTro.Async.Atom.Func(() => from k in m_visibleKnives.value where k.rarity == rarity select k));
				m_visibleCharactersByRarity.Add(ItemUtils.GetRarityKey(rarity), DraneTro.Async.Atom.Func(() => from k in m_visibleCharacters.value where k.rarity == rarity select k));
				m_visibleBoxesByRarity.Add(ItemUtils.GetRarityKey(rarity), DraneTro.Async.Atom.Func(() => from k in m_visibleBoxes.value where k.rarity == rarity select k));
			}
		}

		/// <summary>
		/// The winner model is taken from the pool like any other cell and goes back only when
		/// passed to ReuseModel.
		/// </summary>
		public void SetReward(AwardDef reward)
		{
			m_winnedReward = reward;
			m_winnedItemModel = GetRouletteRollerItemModel();
			m_winnedItemModel.reward.value = m_winnedReward;
		}

		/// <summary>
		/// The history is cleared and a zero gold placeholder set before subscribers are told to
		/// roll.
		/// </summary>
		public void Roll()
		{
			m_lastRewards.Clear();
			SetReward(AwardDef.NewGoldAward(0));
			if (roll != null)
				roll();
		}

		public IRouletteRollerItemModel GetLastWinnedItem()
		{
			return m_winnedItemModel;
		}

		public IRouletteRollerItemModel GetRandomItem()
		{
			AwardDef reward;
			int iterations = 0;
			while (true)
			{
				// Items whose type is not knife, character or box always pass.
				Func<RouletteItem, bool> canShow = o => (o.type == "knife" ? m_visibleKnivesByRarity[o.rarity].value.Any() : (o.type == "character" ? m_visibleCharactersByRarity[o.rarity].value.Any() : (o.type == "box" ? m_visibleBoxesByRarity[o.rarity].value.Any() : true)));
				// Categories with no item left to show are dropped, so a category is only picked
				// if it can yield an item. If every category is dropped the array is empty and
				// indexing it throws.
				RouletteCategory[] categories = (from c in m_roulette.GetCategories() where m_roulette.GetItems(c).Any(canShow) select c).ToArray();
				RouletteCategory category = categories[Random.Range(0, categories.Length)];
				RouletteItem[] items = (from o in m_roulette.GetItems(category) where canShow(o) select o).ToArray();
				RouletteItem item = items[Random.Range(0, items.Length)];
				reward = GetRandomElement(item);

				// Iterations counts 0 to 5 at this check, so at most six draws are made. The sixth
				// draw is kept even if it breaks the rules.
				if (iterations++ >= 5 || CanBeNextReward(reward))
					break;
			}

			if (m_lastRewards.Count > 5)
				m_lastRewards.Dequeue();
			m_lastRewards.Enqueue(reward);

			RouletteRollerItemModel model = GetRouletteRollerItemModel();
			model.reward.value = reward;
			return model;
		}

		/// <summary>
		/// A null winner never compares equal, so before any reward is set only the history rules
		/// apply.
		/// </summary>
		private bool CanBeNextReward(AwardDef reward)
		{
			// no same item as winner
			if(m_rewardComparer.Equals(reward, m_winnedReward))
				return false;

			// no same amount and type as the last one
			if(m_lastRewards.Count == 0)
				return true;

			// Last() is the most recently enqueued pick, the cell next to the one being drawn.
			if(m_rewardComparer.TypeAmountEquals(reward, m_lastRewards.Last()))
				return false;

			// all in lasts must be unique
			return m_lastRewards.All(last => !m_rewardComparer.Equals(last, reward));
		}

		/// <summary>
		/// The cast throws InvalidCastException for a model of any other class.
		/// </summary>
		public void ReuseModel(IRouletteRollerItemModel model)
		{
			m_modelsPool.Enqueue((RouletteRollerItemModel)model);
		}

		private RouletteRollerItemModel GetRouletteRollerItemModel()
		{
			return m_modelsPool.Count > 0 ? m_modelsPool.Dequeue() : new RouletteRollerItemModel();
		}

		/// <summary>
		/// canShow already ensured the rarity list is not empty, so the index is valid. For an
		/// unknown type the key stays null and only type and amount are set.
		/// </summary>
		private AwardDef GetRandomElement(RouletteItem item)
		{
			string key = null;
			if (item.type == "knife")
			{
				ItemDef[] items = m_visibleKnivesByRarity[item.rarity].value.ToArray();
				key = items[Random.Range(0, items.Length)].key;
			}
			else if (item.type == "character")
			{
				ItemDef[] items = m_visibleCharactersByRarity[item.rarity].value.ToArray();
				key = items[Random.Range(0, items.Length)].key;
			}
			else if (item.type == "box")
			{
				ItemDef[] items = m_visibleBoxesByRarity[item.rarity].value.ToArray();
				key = items[Random.Range(0, items.Length)].key;
			}
			return new AwardDef { type = AwardUtils.GetAwardType(item.type), amount = item.amount.Get(), awardKey = key };
		}

		/// <summary>
		/// Both methods forward to the optional delegate fields and do nothing when these are
		/// unset.
		/// </summary>
		public void OnRollBegin()
		{
			if (onRollBegin != null) onRollBegin();
		}

		public void OnRollEnd()
		{
			if (onRollEnd != null) onRollEnd();
		}
	}

	/// <summary>
	/// Two awards are equal when type, amount and key all match. A null is never equal to anything,
	/// not even another null.
	/// </summary>
	class SpinRewardHumanComparer : IEqualityComparer<AwardDef>
	{
		public bool Equals(AwardDef x, AwardDef y)
		{
			if (x == null || y == null)
				return false;
			return x.type == y.type && x.amount == y.amount && x.awardKey == y.awardKey;
		}

		public bool TypeAmountEquals(AwardDef x, AwardDef y)
		{
			if (x == null || y == null)
				return false;
			return x.type == y.type && x.amount == y.amount;
		}

		/// <summary>
		/// &lt;&lt; binds tighter than ^, so the amount hash is shifted left by 2 before the XOR.
		/// The key is left out, so awards differing only by key share a hash, which stays
		/// consistent with Equals.
		/// </summary>
		public int GetHashCode(AwardDef obj)
		{
			return obj.type.GetHashCode() ^ obj.amount.GetHashCode() << 2;
		}
	}
}
