/*
 * Starterpack contract exposing a price as an IAtom and a buy action.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.starterpack {
    public interface IStarterpackViewModel {
        IAtom<string> price { get; }
        Action onBuy { get; }
    }
}
