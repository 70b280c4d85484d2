/*
 * Roulette amount whose bounds are multiples of a multiplier supplied later through SetMultiplier.
 * Roulette supplies the gold fee. Until then m_mult is 0, so Get returns 0. Example: min 0.5, max
 * 2 and multiplier 100 give a random value from 50 to 200, truncated to int.
 */
namespace Assets.game.logic.roulette {
	using UnityEngine;
	using Random = UnityEngine.Random;

	public class MultipliedRangeAmount : IRouletteAmount {
		private readonly string m_multName;
		private readonly float m_amountMinMult;
		private readonly float m_amountMaxMult;
		private float m_mult;

		public string multiplierName {
			get { return m_multName; }
		}

		public MultipliedRangeAmount(float amountMin, float amountMax, string multName) {
			m_amountMinMult = amountMin;
			m_amountMaxMult = amountMax;
			m_multName = multName;
		}

		public void SetMultiplier(float mult) {
			m_mult = mult;
		}

		public int Get() {
			var amountMin = m_mult * m_amountMinMult;
			var amountMax = m_mult * m_amountMaxMult;
			return (int)(amountMin + Random.value * (amountMax - amountMin));
		}
	}
}
