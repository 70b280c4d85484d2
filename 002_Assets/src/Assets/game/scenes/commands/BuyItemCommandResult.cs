/*
 * Outcome of a buy-item command: Partial or Full.
 */
namespace Assets.game.scenes.commands
{
	public enum BuyItemCommandResult
	{
		Partial,
		Full
	}
}
