using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Item view of lists and grids; it is also an IView&lt;IHasKey&gt;, so a collection can hand
    /// it any keyed model (which must be a TModel).
    /// </summary>
    public abstract class KeyedUIView<TModel> : UIView<TModel>, IKeyedView where TModel : IHasKey
    {
        /// <summary>
        /// Size the item takes for this model; lists call it before the model is rendered. By
        /// default the view's own size.
        /// </summary>
        public virtual Vector2 CalcSize(TModel model)
        {
            return rectTransform.rect.size;
        }

        Vector2 IKeyedView.CalcSize(IHasKey model)
        {
            return CalcSize((TModel)model);
        }

        IHasKey IView<IHasKey>.model
        {
            get { return model; }
            set { model = (TModel)value; }
        }

        Mem<IHasKey> IView<IHasKey>.source
        {
            set { source = new Mem<TModel>(Atom.Func(() => (TModel)value.val)); }
        }
    }
}
