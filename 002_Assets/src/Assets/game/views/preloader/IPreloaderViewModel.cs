/*
 * Preloader model that exposes loading progress as an observable int.
 */
using DraneTro.Async;

namespace Assets.game.views.preloader
{
    public interface IPreloaderViewModel
    {
        IAtom<int> progress { get; }
    }
}
