/*
 * Keyed store button contract pairing a StoreActionType tag, whose enum has one member, with an
 * ITextButton.
 */
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;

namespace Assets.game.views.store.items {
    public enum StoreActionType {
        DEV_Button
    }

    public interface IActionButtonModel : IHasKey {
        StoreActionType type { get; }
        ITextButton action { get; }
    }
}
