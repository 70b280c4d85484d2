/*
 * Dispatches commands to handlers and forwards UI requests to the app's currency and footer views.
 * A map from command type to handler wrapper is filled once by RegisterCommandHandlers, and both
 * ExecuteCommand overloads look up the command's exact runtime type in that map, so registration
 * must come before any dispatch. The remaining methods pass calls to the App's currencies view,
 * currencies model and footer panel. m_footerVisible lets the footer be shown or hidden only when
 * its state actually changes.
 */
using System;
using System.Collections.Generic;
using Assets.game.model.shared.award;
using Assets.game.views.currencies;
using DraneTro.Async;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.app
{
    public class AppContext : IAppContext
    {
        private readonly App m_app;

        /// <summary>
        /// Starts false, so a first SetActiveFooter(false) leaves the panel untouched, while a
        /// first SetActiveFooter(true) calls Show.
        /// </summary>
        private bool m_footerVisible;

        /// <summary>
        /// Values are stored as object and cast at dispatch time to IHandlerWrapper or
        /// IHandlerWrapper&lt;TResult&gt;, depending on which overload runs.
        /// </summary>
        private readonly Dictionary<Type, object> m_handlers = new Dictionary<Type, object>();

        internal AppContext(App app)
        {
            m_app = app;
        }

        public void RegisterCommandHandlers()
        {
            foreach (var type in CommandHandlerUtility.ResolveCommandHandlers())
            {
                // Only the first attribute is read, and its commandType becomes the dictionary
                // key; a type with no attribute fails at index 0.
                var attribute = GetCustomAttributesHack<CommandHandlerAttribute>.GetCustomAttributes(type)[0];
                var wrapper = ((IHasWrapper) Activator.CreateInstance(type)).CreateWrapper();
                // Dictionary.Add throws if two handler types declare the same command type, and so
                // does a second call to this method.
                m_handlers.Add(attribute.commandType, wrapper);
            }
        }

        public Future ExecuteCommand(ICommand command)
        {
            object wrapper;
            // The lookup uses the exact runtime type, so a subclass of a registered command finds
            // no handler.
            if (!m_handlers.TryGetValue(command.GetType(), out wrapper))
            {
                // This overload fails synchronously by throwing, whereas the generic overload
                // below reports the same case through an error future.
                throw new InvalidOperationException("No handler for " + command.GetType());
            }
            var handlerWrapper = (IHandlerWrapper) wrapper;
            return handlerWrapper.Handle(command);
        }

        public Future<TResult> ExecuteCommand<TResult>(ICommand<TResult> command)
        {
            object wrapper;
            if (!m_handlers.TryGetValue(command.GetType(), out wrapper))
            {
                return Future.Error<TResult>(new CommandHandlerNotFoundException(command.GetType()));
            }
            // If the registered wrapper does not implement IHandlerWrapper<TResult> for this
            // TResult, the cast throws InvalidCastException rather than returning a failed future.
            var handlerWrapper = (IHandlerWrapper<TResult>) wrapper;
            return handlerWrapper.Handle(command);
        }

        public void Toast(string message)
        {
            m_app.currenciesView.Toast(message);
        }

        public void SimulateCurrency(string item, int amount, Vector2 position, CurrencyPositionType type = CurrencyPositionType.Legacy)
        {
            m_app.currenciesView.SimulateCurrency(item, amount, position, type);
            DraneTro.Audio.Audio.GetPlayer(Defines.Audio.CURRENCY).Play();
        }

        private void HideFooter()
        {
            if (!m_footerVisible) return;
            m_footerVisible = false;
            m_app.footerPanelView.Hide();
        }

        private void ShowFooter()
        {
            if (m_footerVisible) return;
            m_footerVisible = true;
            m_app.footerPanelView.Show();
        }

        public void SetActiveFooter(bool value)
        {
            if (value)
            {
                ShowFooter();
            }
            else
            {
                HideFooter();
            }
        }

        public void MainMenuScroll(int? index)
        {
            // The scroll is forwarded only when the panel's GameObject is active and the tracked
            // flag says it is shown.
            if (!m_app.footerPanelView.gameObject.activeSelf || !m_footerVisible) return;
            m_app.footerPanelView.OnScroll(index);
        }

        public void UpdateAmounts()
        {
            m_app.currenciesModel.UpdateAmounts();
        }

        public void FreezeAmounts()
        {
            m_app.currenciesModel.FreezeAmounts();
        }

        public void SetHeaderEnabled(bool back, bool gold, bool ticket, bool energy, bool settings, bool footer)
        {
            m_app.currenciesModel.SetBackVisible(back);
            m_app.currenciesModel.SetGoldVisible(gold);
            m_app.currenciesModel.SetTicketVisible(ticket);
            m_app.currenciesModel.SetEnergyVisible(energy);
            m_app.currenciesModel.SetSettingsVisible(settings);
            // The footer goes through SetActiveFooter, so the visibility flag is checked and kept
            // in step.
            SetActiveFooter(footer);
        }
    }
}
