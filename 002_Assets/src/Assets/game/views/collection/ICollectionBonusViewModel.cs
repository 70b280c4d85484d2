/*
 * Keyed bonus cell: a revealed flag plus grab and info click handlers.
 */
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.collection
{
	public interface ICollectionBonusViewModel : IHasKey
	{
		IAtom<bool> revealed { get; }
		void OnGrabClick();
		void OnInfoClick();
	}
}
