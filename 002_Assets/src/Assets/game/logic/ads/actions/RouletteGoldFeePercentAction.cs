/*
 * Rule that passes only when the player's gold is below the roulette spin fee but above percent of
 * that fee. Example: fee 100 and percent 0.5 give a threshold of 50, so gold from 51 to 99 passes.
 * Gold of 100 or more, or 50 or less, locks. OnUse and OnView do nothing.
 */
namespace Assets.game.logic.ads.actions {
	using CodeStage.AntiCheat.ObscuredTypes;
	using DraneTro.Unity;
	using DraneTro.Logging;
	using model.ads;
	using game.logic.account;

	internal class RouletteGoldFeePercentAction : IAction {
		private readonly AdsActionDef m_def;
		private static readonly ILog m_log = LogManager.GetLogger("Ads");

		public string name {
			get { return m_def.name; }
		}

		private readonly IAccount m_account = Locator.Resolve<IAccount>();

		public RouletteGoldFeePercentAction(AdsActionDef def) {
			m_def = def;

			// A zero or negative percent is rejected at construction.
			if (def.percent <= 0) throw new System.ArgumentOutOfRangeException("percent", def.percent + " at " + name);
		}

		public bool IsTrue(string caller) {
			int gold = m_account.gold;
			ObscuredInt goldFee = m_account.spinGoldFee.value;

			float freeGoldFeePercent = (int) goldFee * m_def.percent;
			if (gold < (int) goldFee && gold > freeGoldFeePercent) return true;

			m_log.DebugFormat("{0} locked by {1} : {2} < {3}", caller, m_def.name, gold, freeGoldFeePercent);
			return false;
		}

		public void OnUse() {
		}

		public void OnView() { 
		}
	}
}
