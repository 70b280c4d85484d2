/*
 * Settable bundle for LoaderView: observable progress, message and cancel flag, plus a cancel
 * callback.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.loader
{
    public class LoaderViewModel
    {
        public IAtom<int> progress { get; set; }
        public IAtom<string> message { get; set; }
        public IAtom<bool> isCancellable { get; set; }
        public Action onCancel { get; set; }
    }
}
