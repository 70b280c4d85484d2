/*
 * Bank screen scene. It shows a header with gold, energy, tickets, settings and footer but no back
 * button. It creates the store view with a new StoreModel and reports itself to analytics as
 * "BankScreen".
 */
using Assets.game.logic.account;
using Assets.game.model.shared.award;
using Assets.game.scenes.commands;
using Assets.game.views.store;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.store
{
      internal sealed class StoreScene : SingleViewScene<StoreView, IStoreModel>
      {
            public StoreScene(Transform parent = null)
            {
                  SetHeader(new HeaderState()
                  {
                        back = false,
                        gold = true,
                        energy = true,
                        ticket = true,
                        settings = true,
                        footer = true
                  });

                  CreateView(Defines.UI.Store, new StoreModel());
            }

            public override string analyticsName => "BankScreen";
      }
}
