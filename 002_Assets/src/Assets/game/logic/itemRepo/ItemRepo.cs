/*
 * Looks up item definitions from an ItemRepoDef, which splits them into knives, characters and
 * boxes, either by key or by award. GetItem dispatches on the award type to the matching list.
 * Every keyed lookup goes through FindItem, which throws instead of returning null.
 */
using System;
using Assets.game.model.item;
using Assets.game.model.shared.award;

namespace Assets.game.logic.itemRepo {
	public class ItemRepo {
		private readonly ItemRepoDef m_def;

		public int knivesCount { get { return m_def.knives.Length; } }
		public int charactersCount { get { return m_def.characters.Length; } }
		public int boxesCount { get { return m_def.boxes.Length; } }
		
		public ItemRepo(ItemRepoDef def) { m_def = def; }

		public ItemDef[] GetKnives() { return m_def.knives; }
		public ItemDef[] GetCharacters() { return m_def.characters; }
		public ItemDef[] GetBoxes() { return m_def.boxes; }

		public ItemDef GetItem(AwardDef award) {
			switch (award.type) {
				case AwardType.Box: return GetBox(award.awardKey);
				case AwardType.Character: return GetCharacter(award.awardKey);
				case AwardType.Knife: return GetKnife(award.awardKey);
				// Award types other than box, character and knife have no item here, so they
				// throw.
				default: throw new ArgumentException();
			}
		}

		public ItemDef GetKnife(string knife) {
			return FindItem(m_def.knives, knife, "Knife");
		}

		public ItemDef GetCharacter(string character) {
			return FindItem(m_def.characters, character, "Character");
		}

		public ItemDef GetBox(string box) {
			return FindItem(m_def.boxes, box, "Box");
		}
		
		private static ItemDef FindItem(ItemDef[] items, string key, string type) {
			// Returns the first item whose key matches, so later items with the same key are never
			// reached.
			var def = Array.Find(items, it => it.key == key);
			if (def == null) throw new ArgumentException("Unknown " + type + " - " + key);
			return def;
		}
	}
}
