/*
 * Counts completed levels in a stored counter to decide when to ask for a rating. The prompt is
 * due only when the counter is exactly 5. Rating sets it to -1, which stops counting, and
 * cancelling resets it to 0, so five more completions bring the prompt back.
 */
using Assets.utils;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using Assets.game.logic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.game.logic.rateUs {
    class RateUs
    {
        private IMutableAtom<ObscuredInt> m_counter;

        public bool shouldShowRateUs
        {
            get
            {
                var val = m_counter.value;
                return val == 5;
            }
        }

        private readonly IStorage m_storage = Locator.Resolve<IStorage>();

        public RateUs()
        {
            m_counter = m_storage.IntValue("ru.cc");
        }

        public void OnNewLevelComplete()
        {
            if (((int)m_counter.value) == -1)
                return;
            m_counter.value++;
        }

        public void OnRateUs()
        {
            m_counter.value = -1;
        }

        public void OnRateUsCancel()
        {
            m_counter.value = 0;
        }
    }
}
