/*
 * Holds the display data for one roulette cell. A mutable reward atom holds the award, and the
 * type key, the localized amount text, the rarity key and the sprite are built as functions of
 * reward.value, so they follow whatever award is set into it. Each derived atom reads fields of
 * reward.value, so a reward must be set before any of them is read.
 */
using System;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.views.roulette;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;

namespace Assets.game.scenes.roulette
{
	class RouletteRollerItemModel : IRouletteRollerItemModel
	{
		public IMutableAtom<AwardDef> reward { get; private set; }
		public IAtom<string> itemRarity { get; private set; }
		public IAtom<UnityEngine.Sprite> itemSprite { get; private set; }
		public IAtom<string> amount { get; private set; }
		public IAtom<string> type { get; private set; }

		private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
		private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();

		public RouletteRollerItemModel()
		{
			reward = Atom.Value<AwardDef>(null);
			type = Atom.Func(() => AwardUtils.GetAwardTypeKey(reward.value.type));
			amount = Atom.Func(() => DraneTro.Localization.Localization.Localize("ROULETTE_AMOUNT", "num", reward.value.amount));
			// Only knife, character and box awards have a repo entry carrying a rarity; any other
			// award type, such as gold, gets the "default" key.
			itemRarity = Atom.Func(() =>
			{
				if (reward.value.type == AwardType.Knife)
					return ItemUtils.GetRarityKey(m_itemRepo.GetKnife(reward.value.awardKey).rarity);
				if (reward.value.type == AwardType.Character)
					return ItemUtils.GetRarityKey(m_itemRepo.GetCharacter(reward.value.awardKey).rarity);
				if (reward.value.type == AwardType.Box)
					return ItemUtils.GetRarityKey(m_itemRepo.GetBox(reward.value.awardKey).rarity);
				return "default";
			});
			// Same three-way lookup as the rarity, using the item's icon; other award types get no
			// sprite (null).
			itemSprite = Atom.Func(() =>
			{

				if (reward.value.type == AwardType.Knife)
					return m_resources.LoadSprite(m_itemRepo.GetKnife(reward.value.awardKey).icon);
				if (reward.value.type == AwardType.Character)
					return m_resources.LoadSprite(m_itemRepo.GetCharacter(reward.value.awardKey).icon);
				if (reward.value.type == AwardType.Box)
					return m_resources.LoadSprite(m_itemRepo.GetBox(reward.value.awardKey).icon);
				return null;
			});
		}
	}
}
