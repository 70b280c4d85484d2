/*
 * Holds one header currency entry: a name, an amount and an optional message. The amount is either
 * the live source value or a snapshot taken by FreezeAmount, chosen by the frozen flag, so the
 * shown number can stay fixed until UpdateAmount releases it.
 */
using Assets.game.views.currencies;
using DraneTro;
using DraneTro.Async;
using DraneTro.Localization;

namespace Assets.game.scenes
{
    internal class CurrencyModel : ICurrencyModel
    {

        public
        string name { get; private set;}

        public
        int amount
        {
            get
            {
                // While frozen this returns the snapshot, otherwise the live source value.
                return Atom.Of(ref m_amountMem, () => m_freezed.value ? m_displayAmount.value : m_realAmount.value);
            }
        }

        public
        string message { get { return m_message.value; } }

        public
        System.Action<string> onAddClick;

        public
        System.Action onParticleDestroyed { get; set; }

        public
        System.Action onParticlesStop { get; set; }

        private
        IMutableAtom<bool> m_freezed = Atom.Value (false);

        private
        IMutableAtom<int> m_displayAmount = Atom.Value (0);

        private
        IAtom<string> m_message;

        private
        IAtom<int> m_realAmount;

        private
        IAtom<int> m_amountMem;
        
        public
        CurrencyModel(string name, IAtom<int> amount, IAtom<string> message = null)
        {
            Initialize(name, amount, message);
        }

        private
        void
        Initialize(string name, IAtom<int> amount, IAtom<string> message = null)
        {
            // A missing message becomes an empty-string atom, so the message getter has a value to
            // read.
            m_message = message ?? Atom.Value(string.Empty);
            m_freezed.value = false;
            m_realAmount = amount;
            m_displayAmount.value = amount.value;
            this.name = name;
        }

        public
        void
        FreezeAmount()
        {
            m_freezed.value = true;
            // The snapshot is taken at freeze time: with 100 gold frozen, a rise to 150 still
            // shows 100 until UpdateAmount.
            m_displayAmount.value = m_realAmount.value;
        }

        public
        void
        UpdateAmount()
        {
            // Only the flag is cleared; the stale snapshot is unused until the next FreezeAmount
            // takes a new one.
            m_freezed.value = false;
        }

        public
        void
        OnAddClick()
        {
            // Passes its own name as the key, which CurrenciesModel uses to build the analytics
            // event and to tell its callback which currency was tapped.
            onAddClick?.Invoke(name);
        }
    }
}
