/*
 * Turns a PriceDef into purchase availability and display text, and turns an AwardDef into a
 * localized unlock requirement. It reads the ads store, the purchasing store, quests and item
 * definitions resolved from the locator.
 */
using System;
using Assets.game.logic.adsStore;
using Assets.game.logic.itemRepo;
using Assets.game.logic.quests;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using DraneTro.Localization;
using DraneTro.Purchasing;
using DraneTro.Unity;

namespace Assets.game.scenes.helpers  {

	internal class PriceHelper {
		readonly AdsStore m_adsStore = Locator.Resolve<AdsStore>();
		readonly IStore m_store = Locator.Resolve<IStore>();
		readonly Quests m_quests = Locator.Resolve<Quests>();
		readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
		
		public bool CanBuy(string itemKey, PriceDef priceDef) {
			// Every known price type except None counts as buyable; an unrecognised type throws
			// ArgumentException instead of getting a default.
			switch (priceDef.type) {
				case PriceType.None:
					return false;
				case PriceType.Gold:
				case PriceType.Ticket:
				case PriceType.Ads:
				case PriceType.Real:
				case PriceType.FacebookConnect:
					return true;
				default:
					throw new ArgumentException("Unknown price type " + priceDef.type);
			}
		}
		
		public string GetLocalizedPrice(string itemKey, PriceDef priceDef) {
			switch (priceDef.type) {
				case PriceType.Gold: {
					var amount = priceDef.amount;
					return "PRICE_GOLD".Localize("num", amount);
				}
				case PriceType.Ticket: {
					var amount = priceDef.amount;
					return "PRICE_TICKET".Localize("num", amount);
				}
				case PriceType.Ads: {
					// Shows the views still needed for this item, as the ads store computes them
					// from the full amount.
					var amount = m_adsStore.Left(itemKey, priceDef.amount);
					return "PRICE_ADS".Localize("num", amount);
				}
				case PriceType.Real: {
					// When the store reports HasProduct, the restore label is shown. When it
					// returns no price, the unavailable label is shown.
					if (m_store.HasProduct(itemKey)) return "KNIFE_RESTORE".Localize();

					var price = m_store.GetProductPrice(itemKey);
					if (price == null) return "PRICE_UNAVAILABLE".Localize();
                    return price;
				}
				case PriceType.FacebookConnect:
					return "PRICE_FREE".Localize();
				case PriceType.None:
					return string.Empty;
				default:
					throw new ArgumentException("Unknown price type " + priceDef.type);
			}
		}

		public string GetLocalizedRequirement(AwardDef awardDef) {
			// Items that can be bought show no requirement. Free knives, characters and boxes, and
			// other award types, fall through to the quest check, which fills countString for the
			// requirement text.
			if (awardDef.type == AwardType.Knife     && m_itemRepo.GetKnife(awardDef.awardKey).price.type     != PriceType.None) return string.Empty;
			if (awardDef.type == AwardType.Character && m_itemRepo.GetCharacter(awardDef.awardKey).price.type != PriceType.None) return string.Empty;
			if (awardDef.type == AwardType.Box       && m_itemRepo.GetBox(awardDef.awardKey).price.type       != PriceType.None) return string.Empty;

			string countString;
			if (m_quests.IsQuestExtraAward(awardDef, out countString)) return "COLLECTION_QUEST_REQUIRED".Localize("num", countString);
			return "COLLECTION_NOTHING_REQUIRED".Localize();
		}
	}
}
