/*
 * Keyed currency cell: an observable amount and a currency type string.
 */
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.collection
{
	public interface ICollectionCurrencyViewModel : IHasKey
	{
		IAtom<int> amount { get; }
		IAtom<string> type { get; }
	}
}
