using System.Collections.Generic;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Model of a list or grid: its items and the resolver that picks each item's prefab.
    /// </summary>
    public interface ICollectionViewModel
    {
        IEnumerable<IHasKey> items { get; }

        IViewResolver resolver { get; }
    }
}
