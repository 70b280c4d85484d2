/*
 * Keyed set panel contract exposing titles, a revealed flag, a preview sprite and keyed child
 * items as IAtoms.
 */
using DraneTro.Async;
using DraneTro.Arch.View;
using UnityEngine;

namespace Assets.game.views.sets {
    public interface ISetsPanelViewModel : IHasKey {
        IAtom<string> title { get; }
        IAtom<string> revealedTitle { get; }
        IAtom<bool> revealed { get; }
        IAtom<Sprite> preview { get; }
        IAtom<IHasKey[]> items { get; }
    }
}
