/*
 * Binds a currencies header model to three CurrencyView children (gold, ticket, energy), a back
 * button, a settings button and a bad-internet indicator. Awake wires the button clicks to the
 * model. Each Render passes the child models down and toggles the objects. It shows or hides each
 * currency view only when that view's visibility flag has changed since the last Render, tracked
 * in three nullable fields. Toast forwards text to a serialized UnityEvent, and SimulateCurrency
 * routes an amount to the child view chosen by a string key.
 */
using System;
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Assets.game.views.currencies
{
    public sealed class CurrenciesView : UIView<ICurrenciesModel>
    {
        /// <summary>
        /// Serializable subclass so the string event can be wired in the Inspector.
        /// </summary>
        [Serializable]
        public class ToastEvent : UnityEvent<string> { }

        public Button m_backButton;
        public Button m_settingsButton;

        public CurrencyView m_goldView;
        public CurrencyView m_ticketView;
        public CurrencyView m_energyView;

        public ToastEvent m_onToast = new ToastEvent();

        public GameObject m_badInternet;

        /// <summary>
        /// These stay null until the first Render, so the first visibility value is always applied.
        /// </summary>
        private bool? m_goldVisible;
        private bool? m_ticketVisible;
        private bool? m_energyVisible;

        protected override void Awake()
        {
            base.Awake();

            // The lambda reads model only when it runs, not when it is passed here.
            m_backButton.Click(() => model.OnBackClick);
			m_settingsButton.Click(()=> model.OnSettingsClick);
        }

        protected override void Render()
        {
            base.Render();

            m_goldView.model = model.gold;
            m_ticketView.model = model.ticket;
            m_energyView.model = model.energy;

            m_badInternet.SetActive(model.badInternet);

            m_backButton.gameObject.SetActive(model.backVisible);
            m_settingsButton.gameObject.SetActive(model.settingsVisibility);

            bool goldVisible = model.goldVisible;
            // Show or Hide runs only on a change: going from false to true calls Show once, and
            // later Renders that still see true do nothing.
            if (TryChangeProperty(ref m_goldVisible, goldVisible))
            {
                if (goldVisible) m_goldView.Show();
                else m_goldView.Hide();
            }

            bool ticketVisible = model.ticketVisible;
            if (TryChangeProperty(ref m_ticketVisible, ticketVisible))
            {
                if (ticketVisible) m_ticketView.Show();
                else m_ticketView.Hide();
            }

            bool energyVisible = model.energyVisible;
            if (TryChangeProperty(ref m_energyVisible, energyVisible))
            {
                if (energyVisible) m_energyView.Show();
                else m_energyView.Hide();
            }
        }

        public void Toast(string text)
        {
            m_onToast.Invoke(text);
        }

        public void SimulateCurrency(string item, int amount, Vector3 position, CurrencyPositionType type = CurrencyPositionType.Legacy)
        {
            // Keys are matched exactly and case-sensitively; any other item string is silently
            // ignored.
            switch (item)
            {
                case "gold":
                    m_goldView.Simulate(amount, position, type);
                    break;
                case "ticket":
                    m_ticketView.Simulate(amount, position, type);
                    break;
                case "energy":
                    m_energyView.Simulate(amount, position, type);
                    break;
            }
        }

        /// <summary>
        /// Returns true and stores next when value is null or differs: (null, true) gives true,
        /// (true, true) gives false, (true, false) gives true.
        /// </summary>
        private static bool TryChangeProperty(ref bool? value, bool next)
        {
            if (value != null && value.Value == next) return false;

            value = next;

            return true;
        }
    }
}
