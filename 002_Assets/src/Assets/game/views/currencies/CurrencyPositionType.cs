/*
 * Position kind passed to IAppContext.SimulateCurrency; Legacy is the default there.
 */
namespace Assets.game.views.currencies
{
	public enum CurrencyPositionType
	{
		Legacy,
		ScreenPoint
	}
}
