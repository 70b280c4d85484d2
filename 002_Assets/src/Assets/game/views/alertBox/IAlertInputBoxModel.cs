/*
 * Input alert model; input is its only mutable atom, so entered text can be written back through
 * it.
 */
using DraneTro.Async;

namespace Assets.game.views.alertBox
{
	public interface IAlertInputBoxModel
	{
		IAtom<string> title { get; }
		IAtom<string> message { get; }
		IAtom<string> subMessage { get; }
		IMutableAtom<string> input { get; }
		IAlertBoxButtonModel positive { get; }
		IAlertBoxButtonModel negative { get; }
	}
}
