/*
 * Roulette model: the roller, an ad-roll flag, gold and ticket fee texts with their interactable
 * flags, and two play handlers.
 */
using DraneTro.Async;

namespace Assets.game.views.roulette
{
	public interface IRouletteModel
	{
		IRouletteRollerModel roller { get; }
		IAtom<bool> canAdsRoll { get; }
		IAtom<string> goldFee { get; }
		IAtom<string> ticketFee { get; }
		IAtom<bool> goldRollInteractable { get; }
		IAtom<bool> ticketRollInteractable { get; }
		void OnGoldPlay();
		void OnTicketPlay();
	}
}
