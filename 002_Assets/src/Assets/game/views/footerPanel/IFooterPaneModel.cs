/*
 * Footer bar model: newSets and canSpin texts, a newBonus flag and five navigation click handlers.
 */
using DraneTro.Async;

namespace Assets.game.views.footerPanel
{
	public interface IFooterPaneModel
	{
		IAtom<string> newSets { get; }
		IAtom<string> canSpin { get; }
		IAtom<bool> newBonus { get; }
		void OnRouletteClick();
		void OnCollectionClick();
		void OnShopClick();
		void OnSetsClick();
		void OnPlayClick();
	}
}
