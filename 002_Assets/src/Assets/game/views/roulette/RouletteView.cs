/*
 * Roulette panel. Each Render gives the roller model to the child roller view, shows the gold and
 * ticket fees, sets each play button's interactable flag, and swaps the ad button sprites
 * according to canAdsRoll. The play buttons forward to the model's OnTicketPlay and OnGoldPlay.
 */
using System;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.roulette
{
    public sealed class RouletteView : UIView<IRouletteModel>
    {
        public RouletteRollerView m_roller;
        public TMP_Text m_ticketFeeText;
        public TMP_Text m_goldFeeText;
        public Button m_playTicketButton;
        public Button m_playGoldButton;
        public RouletteAdButtonSpriteSwap m_adButtonSpriteSwap;

        protected override void Awake()
        {
            base.Awake();

            m_playTicketButton.Click(() => model.OnTicketPlay);
            m_playGoldButton.Click(() => model.OnGoldPlay);
        }

        protected override void Render()
        {
            base.Render();
            
            // The child roller view is rebound on every Render, so it follows whatever roller the
            // model currently holds.
            m_roller.model = model.roller;
            m_goldFeeText.text = model.goldFee.value;
            m_ticketFeeText.text = model.ticketFee.value;
            m_playGoldButton.interactable = model.goldRollInteractable.value;
            m_playTicketButton.interactable = model.ticketRollInteractable.value;
            // Swap ignores repeated values, so calling it on every Render changes sprites only
            // when canAdsRoll flips.
            m_adButtonSpriteSwap.Swap(model.canAdsRoll.value);
        }
    }
}
