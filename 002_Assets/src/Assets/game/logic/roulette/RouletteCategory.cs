/*
 * Exposes a category definition's name, type and rarities, and builds a RouletteItem for each item
 * definition, passing along the roulette key. Items are internal, so code outside the assembly
 * reaches them through Roulette.GetItems.
 */
namespace Assets.game.logic.roulette {
	public class RouletteCategory {
		private readonly Roulette m_roulette;
		private readonly model.roulette.RouletteCategoryDef m_def;
		private readonly RouletteItem[] m_items;

		public string[] rarities {
			get { return m_def.rarities; }
		}

		public string name {
			get { return m_def.name; }
		}

		public string type {
			get { return m_def.type; }
		}

		internal RouletteItem[] items {
			get { return m_items; }
		}

		internal RouletteCategory(Roulette roulette, string key, model.roulette.RouletteCategoryDef def) {
			m_roulette = roulette;
			m_def = def;

			m_items = new RouletteItem[def.items.Length];
			for (int i = 0; i < m_items.Length; i++) {
				m_items[i] = new RouletteItem(key, def.items[i]);
			}
		}
	}
}
