/*
 * Builds a RouletteCategory for each category definition, and each category builds its items.
 * UpdateItemsAmounts pushes the current gold fee into every gold-multiplied amount. Call it before
 * reading those amounts, or they yield 0.
 */
using Assets.game.model.roulette;

namespace Assets.game.logic.roulette {
	public class Roulette {
		private readonly RouletteCategory[] m_categories;
		private readonly RouletteDef m_def;

		public RouletteDef def {
			get {
				return m_def;
			}
		}

		public Roulette(RouletteDef def) {
			m_def = def;

			m_categories = new RouletteCategory[m_def.categories.Length];
			for (int i = 0; i < m_categories.Length; i++) {
				m_categories[i] = new RouletteCategory(this, def.key, m_def.categories[i]);
			}
		}

		/// <summary>
		/// Returns the internal array itself, not a copy.
		/// </summary>
		public RouletteCategory[] GetCategories() {
			return m_categories;
		}

		public RouletteItem[] GetItems(RouletteCategory category) {
			return category.items;
		}

		/// <summary>
		/// Only MultipliedRangeAmount instances named AMOUNT_GOLD_MULTIPLIED are updated. Other
		/// amount types are left unchanged.
		/// </summary>
		public void UpdateItemsAmounts(int goldFee) {
			for (int c = 0; c < m_categories.Length; c++)
				for (int i = 0; i < m_categories[c].items.Length; i++) {
					var item = m_categories[c].items[i];
					var amount = item.amount as MultipliedRangeAmount;
					if (amount != null) {
						if (amount.multiplierName == RouletteConsts.AMOUNT_GOLD_MULTIPLIED) {
							amount.SetMultiplier(goldFee);
						}
					}
				}
		}
	}
}
