/*
 * Model with a nullable star count atom plus the rate and cancel actions, all settable.
 */
using DraneTro;
using DraneTro.Async;
using System;

namespace Assets.game.views.rateUs {
	public class RateUsViewModel {
		public IMutableAtom<int?> stars { get; set; }
		public Action onRateUsClick { get; set; }
		public Action onCancel { get; set; }
	}
}
