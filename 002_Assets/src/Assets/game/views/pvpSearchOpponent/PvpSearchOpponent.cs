/*
 * Model for the opponent search screen, holding only the cancel callback given to its constructor.
 */
namespace Assets.game.views.pvpSearchOpponent
{
    using System;

    public class PvpSearchOpponent : IPvpSearchOpponent
    {
        public Action onCancel { get; private set; }

        public PvpSearchOpponent(Action onCancel)
        {
            this.onCancel = onCancel;
        }
    }
}
