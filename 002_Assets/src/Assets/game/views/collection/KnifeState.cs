/*
 * Display states for a knife cell, three of which are locked variants.
 */
namespace Assets.game.views.collection
{
	public enum KnifeState
	{
		None,
		Active,
		Revealed,
		LockedBuy,
		LockedAdsBuy,
		LockedRequirement
	}
}
