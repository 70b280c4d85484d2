/*
 * Hands out roulette item models, takes them back via ReuseModel, and offers roll begin/end hooks
 * and a roll event.
 */
using System;

namespace Assets.game.views.roulette {
    public interface IRouletteRollerModel {
        IRouletteRollerItemModel GetLastWinnedItem();
        IRouletteRollerItemModel GetRandomItem();

        void ReuseModel(IRouletteRollerItemModel model);

        void OnRollBegin();
        void OnRollEnd();

        event Action roll;
    }
}
