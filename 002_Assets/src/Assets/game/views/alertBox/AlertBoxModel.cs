/*
 * Alert dialog model holding title and message atoms, optional positive and negative button
 * models, and a close callback that OnClose forwards through TryInvoke.
 */
using DraneTro;
using DraneTro.Async;
using System;

namespace Assets.game.views.alertBox {
	public class AlertBoxModel : IAlertBoxModel {
		public IAtom<string> message { get; set; }
		/// <summary>
		/// AlertBoxView hides the matching button root when either button model is null.
		/// </summary>
		public IAlertBoxButtonModel negative { get; set; }
		public IAlertBoxButtonModel positive { get; set; }
		public IAtom<string> title { get; set; }
		public Action onClose { get; set; }

		public void OnClose() {
			onClose.TryInvoke();
		}
	}
}
