using DraneTro.Arch.View;

namespace Assets.game.views.levelsMap.promo
{
    /// <summary>
    /// Model of promotional views.
    /// </summary>
    public class LMPromo : ViewModel
    {
        /// <summary>
        /// Constructs a promotion model.
        /// </summary>
        /// <param name="key">Key of the view model.</param>
        public LMPromo(Key key) : base(key) { }
    }
}
