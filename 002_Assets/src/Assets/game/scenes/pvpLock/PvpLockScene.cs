/*
 * Scene with a PvpLockView that shows a requirement line comparing the account's grabbed sets with
 * the total from ItemSetsRepo, recomputed through Atom.Func. Closing the view routes back from
 * this scene.
 */
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.itemsSetsRepo;
using Assets.game.views.pvpLock;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.pvpLock
{
    internal class PvpLockScene : SingleViewScene<PvpLockView, IPvpLock>
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly ItemSetsRepo itemSetsRepo = Locator.Resolve<ItemSetsRepo>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();

        public PvpLockScene()
        {
            // Reported on each construction of the scene, before the view is created.
            m_analytics.OpenPvp();

            CreateView(Defines.UI.PvpLock, new PvpLock(
                requirement: Atom.Func(() => Localization.Localize("PVP_LOCK_REQUIREMENT",
                    "current", m_account.grabbedSets.value.Length,
                    "total", itemSetsRepo.setsCount)),
                onClose: () => router.RouteBack(this)));
        }
    }
}
