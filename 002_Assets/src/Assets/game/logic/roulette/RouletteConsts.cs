/*
 * Holds the shared string key for the gold-multiplied roulette amount.
 */
namespace Assets.game.logic.roulette
{
	public static class RouletteConsts
	{
		public const string AMOUNT_GOLD_MULTIPLIED = "gold";
	} 
}
