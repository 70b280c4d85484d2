/*
 * Random amount between the bounds, scaled by Random.value and truncated toward zero. With 10 and
 * 20 the result is 10 to 19, and 20 only when Random.value is exactly 1.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.game.logic.roulette {
	public class RangeAmount : IRouletteAmount {
		private readonly int m_amountMin;
		private readonly int m_amountMax;

		public RangeAmount(int amountMin, int amountMax) {
			m_amountMin = amountMin;
			m_amountMax = amountMax;
		}

		public int Get() {
			return (int)(m_amountMin + Random.value * (m_amountMax - m_amountMin));
		}
	}
}
