/*
 * Keyed store grid item that wraps a TextButtonView and gives it the action from
 * IActionButtonModel as its model.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;
using UnityEngine;

namespace Assets.game.views.store.items
{
    public class StoreActionButtonItemView : KeyedUIView<IActionButtonModel>
    {
        [SerializeField, NotNull]
        private TextButtonView m_action;

        protected override void Render()
        {
            base.Render();
            m_action.model = model.action;
        }

        /// <summary>
        /// Size comes from the item's own rect and ignores the model argument.
        /// </summary>
        public override Vector2 CalcSize(IActionButtonModel model)
        {
            return rectTransform.rect.size;
        }
    }
}
