/*
 * Button model that pairs a label atom with a callback; OnClick forwards to the stored onClick
 * action through TryInvoke.
 */
using DraneTro;
using DraneTro.Async;
using System;

namespace Assets.game.views.alertBox {
	public class AlertBoxButtonModel : IAlertBoxButtonModel {
		public IAtom<string> text { get; set; }
		public Action onClick { get; set; }

		public void OnClick() {
			onClick.TryInvoke();
		}
	}
}
