/*
 * Holds a chest's title atom and unlock callback; OnUnlockClick, reached from GameChestView's
 * button, forwards to that callback through TryInvoke.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.game
{
    public class GameChestViewModel : IGameChestViewModel
    {
        public IAtom<string> title { get; private set; }
        public Action onUnlock { get; private set; }

        public GameChestViewModel(IAtom<string> title, Action onUnlock)
        {
            this.title = title;
            this.onUnlock = onUnlock;
        }

        public void OnUnlockClick()
        {
            onUnlock.TryInvoke();
        }
    }
}
