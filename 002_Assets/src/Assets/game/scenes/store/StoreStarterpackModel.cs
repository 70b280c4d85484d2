/*
 * Store entry for the current starter pack. It reads the pack's remaining time and price from
 * Starterpack. It hides itself when the pack is inactive or when the account already owns every
 * knife, box and character the pack awards. Buy opens the router's starter-pack screen instead of
 * purchasing in place.
 */
using Assets.game.logic.account;
using Assets.game.logic.starterpack;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.scenes.helpers;
using Assets.game.views.store.items;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using System.Linq;

namespace Assets.game.scenes.store
{
      [AttachView("prefabs/store/Starterpack Item Template")]
      public class StoreStarterpackModel : ViewModel, IStoreStarterpackModel
      {
            private readonly Starterpack m_starterpack = Locator.Resolve<Starterpack>();
            private readonly IAccount m_account = Locator.Resolve<IAccount>();
            private readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();
            private readonly PriceHelper m_priceHelper = new PriceHelper();

            public StoreStarterpackModel(Key key) : base(key)
            {
            }

            private IAtom<string> m_timeLeftMem;
            public string timeLeft => Atom.Of(ref m_timeLeftMem, () =>
            {
                  // An inactive pack shows an empty string instead of a time.
                  if (!m_starterpack.isCurrentActive) return string.Empty;
                  var time = m_starterpack.currentActiveTimeLeft;
                  var hours = (int)time.TotalHours;
                  var minutes = time.Minutes;
                  var seconds = time.Seconds;
                  // The key follows the largest nonzero unit: 1h05m gives TIME_H_M, 0h03m20s gives
                  // TIME_M_S, and 45s gives TIME_S. All three values are always passed, so each
                  // key can use the ones it needs.
                  var localizationKey = hours >= 1 ? "TIME_H_M" : minutes >= 1 ? "TIME_M_S" : "TIME_S";
                  return Localization.Localize(localizationKey,
                        "hour", hours,
                        "min", minutes,
                        "sec", seconds);
            });

            private IAtom<string> m_priceMem;
            public string price => Atom.Of(ref m_priceMem, () =>
            {
                  return m_priceHelper.GetLocalizedPrice(m_starterpack.currentItem.key, PriceDef.NewReal());
            });

            private IAtom<bool> m_visibleMem;
            public bool visible => Atom.Of(ref m_visibleMem, () =>
            {
                  if (!m_starterpack.isCurrentActive) return false;
                  // Only the first award of each type is checked, and a type the pack lacks counts
                  // as already owned.
                  var knife = m_starterpack.currentItem.awards.FirstOrDefault(o => o.type == AwardType.Knife);
                  var box = m_starterpack.currentItem.awards.FirstOrDefault(o => o.type == AwardType.Box);
                  var character = m_starterpack.currentItem.awards.FirstOrDefault(o => o.type == AwardType.Character);
                  var knifeCondition = knife == null || m_account.HasKnife(knife.awardKey);
                  var boxCondition = box == null || m_account.HasBox(box.awardKey);
                  var characterCondition = character == null || m_account.HasCharacter(character.awardKey);
                  // The entry is visible when at least one checked award is not yet owned. A pack
                  // with an owned knife and an unowned character gives true & true & false, so it
                  // is visible. A pack with none of these three types is never shown.
                  return !(knifeCondition & boxCondition & characterCondition);
            });

            public void Buy()
            {
                  m_router.OpenStarterpack();
            }
      }
}
