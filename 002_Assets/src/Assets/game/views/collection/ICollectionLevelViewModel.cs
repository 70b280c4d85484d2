/*
 * Keyed level cell: a preview sprite, flags for revealed, active and new, a requirement text, and
 * a select click.
 */
using DraneTro.Async;
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.collection
{
	public interface ICollectionLevelViewModel : IHasKey
	{
		IAtom<Sprite> preview { get; }
		IAtom<bool> revealed { get; }
		IAtom<bool> active { get; }
		IAtom<bool> isNew { get; }
		IAtom<string> requirement { get; }
		void OnSelectClick();
	}
}
