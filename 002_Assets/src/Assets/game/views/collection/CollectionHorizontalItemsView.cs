using DraneTro.Arch.View.Lists;

namespace Assets.game.views.collection
{
    /// <summary>
    /// Horizontal scroll class of the collection.
    /// </summary>
    public class CollectionHorizontalItemsView : ScrollListView { }
}
