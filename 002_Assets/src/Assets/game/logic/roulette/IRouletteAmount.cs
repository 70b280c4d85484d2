/*
 * Supplies one integer roulette amount each time Get is called.
 */
namespace Assets.game.logic.roulette
{
	public interface IRouletteAmount
	{
		int Get();
	}
}
