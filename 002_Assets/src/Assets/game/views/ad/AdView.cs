/*
 * An animated UI view bound to AdViewModel that adds no behaviour of its own.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.ad
{
    public class AdView : UIAnimatedView<AdViewModel>
    {
    }
}
