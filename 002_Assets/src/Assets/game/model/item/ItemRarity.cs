/*
 * Three rarity tiers, which analytics purchase and collection events take.
 */
namespace Assets.game.model.item
{
	public enum ItemRarity
	{
		Common,
		Rare,
		Epic
	}
}
