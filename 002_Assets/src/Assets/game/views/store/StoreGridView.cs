/*
 * GridView subclass with no members of its own; StoreView uses it as its grid type.
 */
using DraneTro.Arch.View.Grids;

namespace Assets.game.views.store
{
    public class StoreGridView : GridView
    {
    }
}
