/*
 * One alert button: an observable label text and a click handler.
 */
using DraneTro.Async;

namespace Assets.game.views.alertBox
{
	public interface IAlertBoxButtonModel
	{
		IAtom<string> text { get; }
		void OnClick();
	}
}
