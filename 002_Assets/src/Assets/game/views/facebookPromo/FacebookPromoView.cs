/*
 * Keyed animated view for a Facebook promo. Awake wires the close, connect and grab buttons to the
 * model's actions. Render shows at most one of the connecting panel, connect button or grab
 * button, chosen by the model's ConnectState.
 */
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.facebookPromo {
	public class FacebookPromoView : UIAnimatedKeyedView<FacebookPromoViewModel> {
		[SerializeField] private GameObject connectingPanel;
		[SerializeField] private Button connectButton;
		[SerializeField] private Button grabButton;
		[SerializeField] private Button closeButton;

		private void Awake() {
			closeButton.Click(() => model.OnClose);
			connectButton.Click(() => model.OnConnect);
			grabButton.Click(() => model.OnGrab);
		}

		protected override void Render() {
			// When the state is ConnectState.None, none of the three comparisons match, so all
			// three are hidden.
			var state = model.State.value;
			connectingPanel.SetActive(state == FacebookPromoViewModel.ConnectState.Connecting);
			connectButton.gameObject.SetActive(state == FacebookPromoViewModel.ConnectState.Connect);
			grabButton.gameObject.SetActive(state == FacebookPromoViewModel.ConnectState.Grab);
		}
	}
}
