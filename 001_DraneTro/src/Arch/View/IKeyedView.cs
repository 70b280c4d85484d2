using UnityEngine;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Item view of a list or grid, sized from a model before that model is rendered.
    /// </summary>
    internal interface IKeyedView : IView<IHasKey>
    {
        Vector2 CalcSize(IHasKey model);
    }
}
