/*
 * Header model: gold, ticket and energy models, visibility flags for each part, a badInternet
 * flag, and back and settings click handlers.
 */
using DraneTro.Async;

namespace Assets.game.views.currencies
{
	public interface ICurrenciesModel
	{
		ICurrencyModel gold { get; }
		ICurrencyModel ticket { get; }
		ICurrencyModel energy { get; }
		bool goldVisible { get; }
		bool ticketVisible { get; }
		bool energyVisible { get; }
		bool backVisible { get; }
		bool badInternet { get; }
		bool settingsVisibility { get; }
		void OnBackClick();
		void OnSettingsClick();
	}
}
