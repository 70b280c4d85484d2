/*
 * Model for an alert with a text field: title, message and sub-message atoms, optional buttons,
 * and a mutable input atom that the view both reads and writes.
 */
using DraneTro;
using DraneTro.Async;
using TMPro;
using UnityEngine.UI;

namespace Assets.game.views.alertBox {
	public class AlertInputBoxModel : IAlertInputBoxModel {
		public IAtom<string> message { get; set; }
		public IAtom<string> subMessage { get; set; }
		public IAlertBoxButtonModel negative { get; set; }
		public IAlertBoxButtonModel positive { get; set; }
		public IAtom<string> title { get; set; }
		public IMutableAtom<string> input { get; set; }
	}
}
