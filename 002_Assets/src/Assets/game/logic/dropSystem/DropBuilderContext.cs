/*
 * Links the generic drop system to this game. Drop builders can read and write ints in storage
 * under keys prefixed with "DROP.", draw Unity random numbers, read the spin gold fee, and check
 * which items the account owns. BuildAward looks up a named drop, builds it with this context and
 * casts the result to AwardDef.
 */
using DraneTro.DropSystem;
using DraneTro.Storage;
using DraneTro.Unity;
using Assets.game.logic.account;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using UnityEngine;

namespace Assets.game.logic.dropSystem
{
	internal class DropBuilderContext : IDropBuilderContext, IAwardBuilder
	{
		private readonly DropSystem m_dropSystem;
		private readonly IStorage m_storage = Locator.Resolve<IStorage>();
		private readonly IAccount m_account = Locator.Resolve<IAccount>();

		public DropBuilderContext(DropSystem dropSystem)
		{ m_dropSystem = dropSystem; }

		public AwardDef BuildAward(string name) { return (AwardDef) m_dropSystem.GetDrop(name).Build(this); }

		public int GetInt(string guid, int defaultValue) { return m_storage.GetInt("DROP." + guid, defaultValue); }
		public void SetInt(string guid, int value) { m_storage.SetInt("DROP." + guid, value); }
		/// <summary>
		/// Unity's float Random.Range includes max, while the int overload below excludes it. That
		/// is why the integer builders pass max + 1.
		/// </summary>
		public float NextRandom(float min, float max) { return Random.Range(min, max); }
		public int NextRandom(int min, int max) { return Random.Range(min, max); }

		public int GetRouletteGoldFee() { return m_account.spinGoldFee.value; }

		public bool HasItem(string item, ItemType type)
		{
			switch (type)
			{
				case ItemType.Box: return m_account.HasBox(item);
				case ItemType.Character: return m_account.HasCharacter(item);
				case ItemType.Knife: return m_account.HasKnife(item);
			}
			// Only Box, Character and Knife are handled; any other ItemType ends here.
			throw new System.Exception("Unknown item " + type + " of type " + type);
		}
	}
}
