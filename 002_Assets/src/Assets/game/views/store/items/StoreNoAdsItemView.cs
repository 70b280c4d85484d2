/*
 * Keyed store item with no bound fields; its grid size is its own rect size, whatever the model.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Primitives;
using UnityEngine;

namespace Assets.game.views.store.items
{
    public class StoreNoAdsItemView : KeyedUIView<IStoreNoAdsModel>
    {
        public override Vector2 CalcSize(IStoreNoAdsModel model)
        {
            return rectTransform.rect.size;
        }
    }
}
