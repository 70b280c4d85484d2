/*
 * Settable roulette model holding observable fees, interactable flags, the ad-roll flag, a roller
 * model and two callbacks. OnGoldPlay and OnTicketPlay forward to those callbacks through
 * TryInvoke.
 */
using System;
using DraneTro;
using DraneTro.Async;

namespace Assets.game.views.roulette
{
    public class RouletteModel : IRouletteModel
    {
        public IAtom<bool> canAdsRoll { get; set; }
        public IAtom<string> goldFee { get; set; }
        public IAtom<bool> goldRollInteractable { get; set; }
        public IRouletteRollerModel roller { get; set; }
        public IAtom<string> ticketFee { get; set; }
        public IAtom<bool> ticketRollInteractable { get; set; }

        public void OnGoldPlay()
        {
            onGoldPlay.TryInvoke();
        }

        public void OnTicketPlay()
        {
            onTicketPlay.TryInvoke();
        }

        /// <summary>
        /// The owner sets these callbacks; RouletteView reaches them only through OnGoldPlay and
        /// OnTicketPlay.
        /// </summary>
        public Action onGoldPlay { get; set; }
        public Action onTicketPlay { get; set; }
    }
}
