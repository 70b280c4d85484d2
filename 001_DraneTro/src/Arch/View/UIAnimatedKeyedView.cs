/*
 * Lets a typed fading view serve as an untyped keyed item view, casting each model to TModel when
 * it is sized or set.
 */
using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Keyed item view (see KeyedUIView) that fades on Show and Hide.
    /// </summary>
    public abstract class UIAnimatedKeyedView<TModel> : UIAnimatedView<TModel>, IKeyedView where TModel : IHasKey
    {
        /// <summary>
        /// Without an override, the size is the view's current rect size, whatever the model.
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
            // The cast runs inside a computed atom, so the view still follows atoms read through
            // value.
            set { source = new Mem<TModel>(Atom.Func(() => (TModel)value.val)); }
        }
    }
}
