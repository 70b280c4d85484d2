/*
 * Wraps an item definition and picks its amount type from def.amountType: "range_gold_multiplied"
 * gives a multiplied range, "range" gives a plain range with bounds truncated to int, and any
 * other value, including null, gives a SingleAmount from def.amount.
 */
namespace Assets.game.logic.roulette {
	using model.roulette;

	public class RouletteItem {
		private readonly RouletteItemDef m_def;
		private readonly IRouletteAmount m_amount;

		public string name {
			get { return m_def.name; }
		}

		public string type {
			get { return m_def.type; }
		}

		public IRouletteAmount amount {
			get { return m_amount; }
		}

		public string rarity {
			get { return m_def.rarity; }
		}

		internal RouletteItem(string key, RouletteItemDef def) {
			m_def = def;

			switch (def.amountType) {
				case "range_gold_multiplied":
					m_amount = new MultipliedRangeAmount(def.amountMin, def.amountMax, RouletteConsts.AMOUNT_GOLD_MULTIPLIED);
					break;
				case "range":
					m_amount = new RangeAmount((int)def.amountMin, (int)def.amountMax);
					break;
				default:
					m_amount = new SingleAmount((int)def.amount);
					break;
			}
		}
	}
}
