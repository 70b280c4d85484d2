/*
 * Store screen that hands its model's grid to the serialized StoreGridView on each Render.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Grids;
using UnityEngine;

namespace Assets.game.views.store
{
    public class StoreView : UIView<IStoreModel>
    {
        [SerializeField, NotNull]
        private StoreGridView m_grid;

        protected override void Render()
        {
            base.Render();
            m_grid.model = model.grid;
        }
    }
}
