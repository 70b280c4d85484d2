/*
 * Collection screen model: a settable page number plus the knife, character and box collections.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.collection
{
    public interface ICollection
    {
        int page { get; set; }
		ICollectionViewModel knives { get; }
        ICollectionViewModel characters { get; }
        ICollectionViewModel boxes { get; }
    }
}
