/*
 * Starter pack offer that repeats on a cycle. Each intervalMinutes cycle, counted from an
 * activation time persisted under "spack.at", begins with an active window of
 * intervalActiveMinutes. The activation time is set to now the first time it is read while unset.
 * currentItem always uses the "starterpack" key. Example: interval 60, active 15, activated 10:00.
 * At 10:10 it is active with 5 minutes left, at 10:20 inactive, at 11:05 active with 10 left.
 */
using System;
using Assets.game.logic;
using Assets.game.model.starterpack;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.starterpack {
	public class Starterpack {
		private readonly StarterpackDef m_def;
		private readonly IStorage m_storage = Locator.Resolve<IStorage>();
		private string m_starterpackKey = "starterpack";

		private IMutableAtom<DateTime> m_activationTimeCore;
		private IAtom<DateTime> m_activationTime;
		private TimerAtom m_secondAtom = new TimerAtom(1);

		public StarterpackItemDef currentItem {
			get { return m_def.items[m_starterpackKey]; }
		}

		private int currentIntervalSeconds {
			get {
				m_secondAtom.Get();
				// Whole seconds elapsed, modulo the cycle length. intervalMinutes must be
				// positive, or the modulo throws DivideByZeroException.
				return (int)(DateTime.Now - m_activationTime.value).TotalSeconds % (currentItem.intervalMinutes * 60);
			}
		}

		public bool isCurrentActive {
			get { return currentItem.enabled && currentIntervalSeconds < currentItem.intervalActiveMinutes * 60; }
		}

		public TimeSpan currentActiveTimeLeft {
			get {
				if (!isCurrentActive) return TimeSpan.Zero;
				return TimeSpan.FromSeconds(currentItem.intervalActiveMinutes * 60 - currentIntervalSeconds);
			}
		}

		public Starterpack(StarterpackDef def) {
			m_def = def;

			m_activationTimeCore = AtomStorage.DateTimeValue(m_storage, "spack.at", default(DateTime));
			// Reading this atom writes the core value when it is still default, which persists the
			// first activation time.
			m_activationTime = Atom.Func(() => {
				if (m_activationTimeCore.value == default(DateTime)) m_activationTimeCore.value = DateTime.Now;
				return m_activationTimeCore.value;
			});
		}

		public StarterpackItemDef GetItem(string key) {
			return m_def.items[key];
		}

		/// <summary>
		/// Starts a new cycle now, with the full active window.
		/// </summary>
		public void Renew() {
			m_activationTimeCore.value = DateTime.Now;
		}

		public void Hide() {
			// Moves the activation time back by the active window, so the elapsed seconds equal
			// the window and the check fails until the next cycle. With 15 minutes active, 900 <
			// 900 is false.
			m_activationTimeCore.value = DateTime.Now - TimeSpan.FromMinutes(currentItem.intervalActiveMinutes);
		}
	}
}
