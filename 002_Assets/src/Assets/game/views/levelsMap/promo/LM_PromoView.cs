using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.promo {
    /// <summary>
    /// Promotional view's view class.
    /// </summary>
    public class LM_PromoView : KeyedUIView<LMPromo> { }
}
