/*
 * Wraps a store definition's item list and maps item keys to amounts and product types.
 */
using System;
using System.Linq;
using Assets.game.model.store;

namespace Assets.game.logic.storeRepo {
	public class StoreRepo {
		private readonly StoreDef m_def;

		public StoreItemDef[] items { get { return m_def.items; } }

		public StoreRepo(StoreDef def) { m_def = def; }

		/// <summary>
		/// First throws when no item has the key.
		/// </summary>
		public int GetAmount(string key) { return m_def.items.First(o => o.key == key).amount; }

		public string GetProductType(string key) {
			// Prefixes are checked in order, so "gold_100" gives "gold". A key matching none of
			// these prefixes throws.
			if (key.StartsWith("ticket")) return "ticket";
			if (key.StartsWith("gold")) return "gold";
			if (key.StartsWith("knife")) return "knife";
			if (key.StartsWith("character")) return "character";
			if (key.StartsWith("box")) return "box";
			if (key.StartsWith("level")) return "level";
			if (key.StartsWith("starterpack")) return "starterpack";
			throw new ArgumentException("Invalid key " + key);
		}
	}
}
