/*
 * The five main scroll screens, in declared order from Store to Roulette.
 */
namespace Assets.game.scenes.mainScrollView
{
	public enum ScreenType
	{
		Store,
		Sets,
		Home,
		Collection,
		Roulette
	}
}
