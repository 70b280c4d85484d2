/*
 * Fixed roulette amount. Get always returns the value given to the constructor.
 */
using UnityEngine;

namespace Assets.game.logic.roulette {
	public class SingleAmount : IRouletteAmount {
		private readonly int m_amount;

		public SingleAmount(int amount) {
			m_amount = amount;
		}

		public int Get() {
			return m_amount;
		}
	}
}
