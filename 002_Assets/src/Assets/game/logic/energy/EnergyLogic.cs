/*
 * Models energy that refills over time. It stores only a saved amount and the time of that save.
 * The current amount is worked out on demand from the whole refill steps elapsed since then,
 * capped at maxEnergy. Every change first calls Save, which folds the refilled energy into the
 * stored amount and restarts the clock, then adjusts the stored amount. The derived values are
 * memoized with Atom.Of and read the timer atom through elapsedSeconds.
 */
using System;
using DraneTro.Storage;
using DraneTro.Unity;
using DraneTro.Async;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets.game.logic.energy
{
    public class EnergyLogic
    {
        public bool isMaxEnergy { get { return energy >= m_def.maxEnergy; } }

        public int energy
        {
            get => Atom.Of(ref m_energyMem, () =>
            {
                // When the saved amount is already at or above the cap, no refill is added. Energy
                // given through AddEnergy can therefore stay above maxEnergy.
                if (m_lastSaveEnergy.value < m_def.maxEnergy)
                {
                    int seconds = elapsedSeconds;
                    // Each full step adds autofillStepEnergy. For example, 125 seconds with 60
                    // second steps of one energy gives 2.
                    int steps = seconds / m_def.autofillStepSeconds;
                    return Math.Min(m_lastSaveEnergy.value + steps * m_def.autofillStepEnergy, m_def.maxEnergy);
                }
                else return m_lastSaveEnergy.value;
            });
        }
        /// <summary>
        /// Null while full. Otherwise it is the time left in the current step: 125 seconds elapsed
        /// with 60-second steps gives 125 % 60 = 5, leaving 55 seconds.
        /// </summary>
        public TimeSpan? timeToNext
        {
            get => Atom.Of(ref m_timeToNextMem, () =>
            {
                if (energy >= m_def.maxEnergy)
                    return null;
                int elapsed = elapsedSeconds;
                int spentFraction = elapsed % m_def.autofillStepSeconds;
                return TimeSpan.FromSeconds(m_def.autofillStepSeconds - spentFraction);
            });
        }
        public TimeSpan? timeToMax
        {
            get => Atom.Of(ref m_timeToMaxMem, () =>
            {
                // A delta of zero or less means full, which also covers energy above the cap.
                int delta = m_def.maxEnergy - energy;
                if (delta <= 0)
                    return null;

                int elapsed = elapsedSeconds;
                int spentFraction = elapsed % m_def.autofillStepSeconds;
                // Steps needed are rounded up. For example, 3 missing with 60 second steps of one
                // energy and 20 seconds into the current step gives 160 seconds.
                int steps = (delta + m_def.autofillStepEnergy - 1) / m_def.autofillStepEnergy;
                return TimeSpan.FromSeconds(steps * m_def.autofillStepSeconds - spentFraction);
            });
        }

        /// <summary>
        /// The elapsed time is capped at one year, so the int cast cannot overflow. A stored time
        /// that was never set is the default DateTime, so it hits this cap, and a new profile then
        /// starts at maxEnergy when the step values are positive.
        /// </summary>
        private int elapsedSeconds
        {
            get
            {
                m_timer.Get();

                double totalSeconds = (DateTime.Now - m_lastSaveTime.value).TotalSeconds;
                if (totalSeconds > 31536000) // one year
                    return 31536000;

                // Fractional seconds are dropped, so a step only counts once a whole second has
                // passed.
                return (int) totalSeconds;
            }
        }

        private readonly IStorage m_storage = Locator.Resolve<IStorage>();

        private readonly EnergyDef m_def;
        private readonly IMutableAtom<DateTime> m_lastSaveTime;
        private readonly IMutableAtom<ObscuredInt> m_lastSaveEnergy;
        private TimerAtom m_timer = new TimerAtom(1);
        
        private IAtom<int> m_energyMem;
        private IAtom<TimeSpan?> m_timeToNextMem;
        private IAtom<TimeSpan?> m_timeToMaxMem;

        public EnergyLogic(EnergyDef def)
        {
            m_def = def;
            m_lastSaveTime = AtomStorage.DateTimeValue(m_storage, "energy.time", new DateTime());
            // The float stored under "energy.val" is truncated and used as the default for the int
            // value under "energy.val2".
            float oldEnergy = m_storage.GetFloat("energy.val", 0);
            m_lastSaveEnergy = AtomStorage.IntValue(m_storage, "energy.val2", (int) oldEnergy);
        }

        /// <summary>
        /// Save runs first, so energy below equals the stored amount and the missing part brings it
        /// to exactly maxEnergy. Energy above the cap is left unchanged.
        /// </summary>
        public void AddMaxEnergy()
        {
            Save();
            int missingEnergy = Math.Max(0, m_def.maxEnergy - energy);
            m_lastSaveEnergy.value += missingEnergy;
        }
        public void AddEnergy(int amount)
        {
            if (amount < 0)
                throw new ArgumentOutOfRangeException("amount");
            Save();
            m_lastSaveEnergy.value += amount;
        }
        /// <summary>
        /// Negative amounts return false instead of throwing.
        /// </summary>
        public bool HasEnergy(int amount) { return amount >= 0 && amount <= energy; }
        public bool TryUseEnergy(int amount)
        {
            if (amount < 0)
                return false;
            else if (amount > energy)
                return false;

            UseEnergy(amount);
            return true;
        }
        /// <summary>
        /// The throwing counterpart of TryUseEnergy, with the same checks.
        /// </summary>
        public void UseEnergy(int amount)
        {
            if (amount < 0)
                throw new ArgumentOutOfRangeException("amount");
            if (amount > energy)
                throw new InvalidOperationException("No energy");

            Save();
            m_lastSaveEnergy.value -= amount;
        }
        /// <summary>
        /// Energy is read before the time is reset, because resetting first would make the refilled
        /// amount disappear. Progress inside a partial step is lost: 125 seconds with 60-second
        /// steps adds 2 and drops the other 5 seconds.
        /// </summary>
        private void Save()
        {
            m_lastSaveEnergy.value = energy;
            m_lastSaveTime.value = DateTime.Now;
        }
    }
}
