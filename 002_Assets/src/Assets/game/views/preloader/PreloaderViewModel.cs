/*
 * Settable holder of the observable progress value that PreloaderView eases its slider toward.
 */
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.preloader
{
    public class PreloaderViewModel : IPreloaderViewModel
    {
        public IAtom<int> progress { get; set; }
    }
}
