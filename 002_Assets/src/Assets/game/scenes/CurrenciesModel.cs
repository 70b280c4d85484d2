/*
 * Builds the header bar's view model: three currency entries whose amounts read live from the
 * account and the energy logic, plus reactive flags for which entries and buttons are shown.
 * Scenes switch those flags through the Set methods. FreezeAmounts and UpdateAmounts forward to
 * all three currencies, so the displayed numbers can be held and later released together. Add
 * clicks on ticket and energy, and clicks on back and settings, first report a first-interaction
 * analytics event and then hand control to the owner's callback.
 */
using Assets.game.views.currencies;
using DraneTro;
using DraneTro.Async;
using DraneTro.Localization;

namespace Assets.game.scenes
{
    internal class CurrenciesModel : ICurrenciesModel
    {
        private CurrencyModel m_gold;
        private CurrencyModel m_ticket;
        private CurrencyModel m_energy;

        /// <summary>
        /// Set by the owner; OnBackClick calls it only after logging the "header_back" analytics
        /// event.
        /// </summary>
        public
        System.Action onBackClick;

        public
        System.Action onSettingsClick;

        public
        ICurrencyModel gold { get { return m_gold; } }

        public
        ICurrencyModel ticket { get { return m_ticket; } }

        public
        ICurrencyModel energy { get { return m_energy; } }

        public
        bool goldVisible{ get { return m_goldVisible.value; } }

        public
        bool ticketVisible { get { return m_ticketVisible.value; } }

        public
        bool energyVisible { get { return m_energyVisible.value; } }

        public
        bool backVisible { get { return m_backVisible.value; } }

        public
        bool badInternet { get { return m_badInternet.value; } }

        public
        bool settingsVisibility { get { return m_settingsVisibility.value; } }
        

        /// <summary>
        /// Field initializers run before the constructor body, so these resolved services already
        /// exist when the constructor's lambdas capture them.
        /// </summary>
        private
        readonly Assets.game.logic.account.IAccount m_account = DraneTro.Unity.Locator.Resolve<Assets.game.logic.account.IAccount>();

        private
        readonly Assets.game.logic.analytics.IAnalytics m_analytics = DraneTro.Unity.Locator.Resolve<Assets.game.logic.analytics.IAnalytics>();

        private
        readonly Assets.game.logic.energy.EnergyLogic m_energyLogic = DraneTro.Unity.Locator.Resolve<Assets.game.logic.energy.EnergyLogic>();

        /// <summary>
        /// Each flag starts hidden and is exposed through a plain bool getter reading the atom's
        /// current value; the Set methods below write these atoms.
        /// </summary>
        private
        IMutableAtom<bool> m_goldVisible = Atom.Value (false);

        private
        IMutableAtom<bool> m_ticketVisible = Atom.Value (false);

        private
        IMutableAtom<bool> m_energyVisible = Atom.Value (false);

        private
        IMutableAtom<bool> m_backVisible = Atom.Value (false);

        private
        IMutableAtom<bool> m_badInternet = Atom.Value (false);

        private
        IMutableAtom<bool> m_settingsVisibility = Atom.Value (false);

        public
        CurrenciesModel(
            System.Action<string> onAddCurrency)
        {
            // Gold gets no onAddClick, so its OnAddClick passes nothing on, because CurrencyModel
            // invokes the action only when it is set.
            m_gold = new CurrencyModel(
                "gold",
                Atom.Func(() => m_account.gold));
            
            m_ticket = new CurrencyModel(
                "ticket",
                Atom.Func(() => m_account.tickets)){
                // The key passed in is the currency name, so the analytics event becomes
                // "header_add_ticket".
                onAddClick = (key) =>
                {
                    m_analytics.FirstInteraction($"header_add_{key}");
                    onAddCurrency(key);
                }
            };
            
            // Energy uses the extra message atom so the header can show a countdown next to the
            // amount.
            IAtom<int> energy = Atom.Func(() => m_energyLogic.energy);
            IAtom<string> text = Atom.Func(
                () =>
                {
                    // A null timeToNext is treated as full energy, which shows the localized max
                    // text instead of a timer.
                    var time = m_energyLogic.timeToNext;
                    // Whole seconds are split into minutes and zero-padded seconds, e.g. 125 s
                    // gives 125/60 = 2 and 125%60 = 5, shown as "2:05"; minutes are not capped, so
                    // 3725 s shows "62:05".
                    return time!=null
                        ? $"{(int)((System.TimeSpan)time).TotalSeconds/60}:{(int)((System.TimeSpan)time).TotalSeconds%60:00}"
                        : Localization.Localize("ENERGY_VIEW_MAX");     
                });

            m_energy = new CurrencyModel(
                "energy",
                energy,
                text){
                onAddClick = (key) =>
                       {
                           m_analytics.FirstInteraction($"header_add_{key}");
                           onAddCurrency(key);
                       }
            };
                
            
        }

        /// <summary>
        /// Snapshots each currency's current amount so the header keeps showing it while the real
        /// values change underneath.
        /// </summary>
        public
        void
        FreezeAmounts()
        {
            m_gold.FreezeAmount();
            m_ticket.FreezeAmount();
            m_energy.FreezeAmount();
        }

        /// <summary>
        /// Releases the freeze, so each amount follows its live source again.
        /// </summary>
        public
        void
        UpdateAmounts()
        {
            m_gold.UpdateAmount();
            m_ticket.UpdateAmount();
            m_energy.UpdateAmount();
        }

        public
        void
        SetBackVisible(bool visible)
        {
            m_backVisible.value = visible;
        }

        public
        void
        SetSettingsVisible(bool visible)
        {
            m_settingsVisibility.value = visible;
        }

        public
        void
        SetTicketVisible(bool ticket)
        {
            m_ticketVisible.value = ticket;
        }

        public
        void
        SetGoldVisible(bool gold)
        {
            m_goldVisible.value = gold;
        }

        public
        void
        SetEnergyVisible(bool energy)
        {
            m_energyVisible.value = energy;
        }
        
        public
        void
        OnBackClick()
        {
            // The event is logged before the callback runs, even when no callback is set.
            m_analytics.FirstInteraction("header_back");

            onBackClick.TryInvoke();
        }

        public
        void
        OnSettingsClick()
        {
            m_analytics.FirstInteraction("header_settings");

            onSettingsClick.TryInvoke();
        }
    }
}
