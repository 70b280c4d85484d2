/*
 * Serves as the base for collection scenes that show knives, characters and boxes as tiles. The
 * Create methods wrap an item definition in an award of the matching type, and CreateItem builds a
 * tile view model whose state, price, rarity, sprite and requirement are recomputed from the
 * account and the price helper. Tapping an owned item activates it. Tapping a buyable item runs
 * TryToBuyItem, which executes the buy command, reports analytics by price type and calls onClick
 * only on a full result. The three switch helpers map the award type onto account calls and throw
 * for any other type.
 */
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.views.collection;
using Assets.game.logic.analytics;
using Assets.game.scenes.commands;
using Assets.game.logic.account;
using Assets.game.scenes.helpers;
using DraneTro;
using DraneTro.Async;
using DraneTro.resources;
using DraneTro.Unity;
using DraneTro.Arch.View;

namespace Assets.game.scenes.collection
{
    abstract class BaseItemCollectionScene<TView, TModel> : SingleViewScene<TView, TModel> where TView : IView<TModel>
    {
        /// <summary>
        /// Compares the account's active key for the award's category with the award key.
        /// </summary>
        private bool IsItemActive(AwardDef award)
        {
            switch (award.type)
            {
                case AwardType.Box:
                    return m_account.activeBox.value == award.awardKey;
                case AwardType.Character:
                    return m_account.activeCharacter.value == award.awardKey;
                case AwardType.Knife:
                    return m_account.activeKnife.value == award.awardKey;
                default:
                    // The Create methods build only box, character or knife awards, so their tiles
                    // always reach one of the cases above.
                    throw new System.ArgumentException("Unexpected award type " + award.type);
            }
        }

        private bool HasItem(AwardDef award)
        {
            switch (award.type)
            {
                case AwardType.Box:
                    return m_account.HasBox(award.awardKey);
                case AwardType.Character:
                    return m_account.HasCharacter(award.awardKey);
                case AwardType.Knife:
                    return m_account.HasKnife(award.awardKey);
                default:
                    throw new System.ArgumentException("Unexpected award type " + award.type);
            }
        }

        private void ActivateItem(AwardDef award)
        {
            switch (award.type)
            {
                case AwardType.Box:
                    m_account.ActivateBox(award.awardKey);
                    break;
                case AwardType.Character:
                    m_account.ActivateCharacter(award.awardKey);
                    break;
                case AwardType.Knife:
                    m_account.ActivateKnife(award.awardKey);
                    break;
                default:
                    throw new System.ArgumentException("Unexpected award type " + award.type);
            }
        }

        private IHasKey CreateItem(ItemDef itemDef, AwardDef itemAward, System.Action onClick)
        {
            return Cached("Item", itemDef, def => new CollectionKnifeViewModel
            (
                key: def.key,
                state: Atom.Func(() =>
                {
                    // Order matters: an active item is also owned, so the active check must run
                    // first or active tiles would show as merely revealed. Items neither owned nor
                    // buyable fall through to LockedRequirement.
                    if (IsItemActive(itemAward)) return KnifeState.Active;
                    if (HasItem(itemAward)) return KnifeState.Revealed;
                    if (m_priceHelper.CanBuy(def.key, def.price))
                    {
                        // An ad-priced item gets its own locked state so the tile can present a
                        // watch-ad purchase instead of a normal buy.
                        return def.price.type == PriceType.Ads
                            ? KnifeState.LockedAdsBuy
                            : KnifeState.LockedBuy;
                    }

                    return KnifeState.LockedRequirement;
                }),
                price: Atom.Func(() => m_priceHelper.GetLocalizedPrice(def.key, def.price)),
                rarity: Atom.Func(() => ItemUtils.GetRarityKey(def.rarity)),
                sprite: Atom.Func(() => m_resources.LoadSprite(def.icon)),
                requirement: Atom.Func(() => m_priceHelper.GetLocalizedRequirement(itemAward)),
                onTap: () =>
                {
                    // An owned item is activated and onClick fires at once; a buyable item starts
                    // a purchase; any other tap does nothing.
                    if (HasItem(itemAward))
                    {
                        ActivateItem(itemAward);
                        onClick?.Invoke();
                    }
                    else if (m_priceHelper.CanBuy(def.key, def.price))
                    {
                        TryToBuyItem(def, itemAward, onClick);
                    }
                }
            ));
        }

        protected IHasKey CreateKnife(ItemDef itemDef, System.Action onClick)
        {
            return CreateItem(itemDef, AwardDef.NewKnifeAward(itemDef.key), onClick);
        }

        protected IHasKey CreateCharacter(ItemDef itemDef, System.Action onClick)
        {
            return CreateItem(itemDef, AwardDef.NewCharacterAward(itemDef.key), onClick);
        }

        protected IHasKey CreateBox(ItemDef itemDef, System.Action onClick)
        {
            return CreateItem(itemDef, AwardDef.NewBoxAward(itemDef.key), onClick);
        }

        /// <summary>
        /// Virtual, so derived scenes can replace the purchase flow while keeping the tile logic.
        /// </summary>
        protected virtual
        Future TryToBuyItem(ItemDef def, AwardDef award, System.Action onClick)
        {
            // Starting from an empty completed future puts the command inside the chain, so the
            // steps below run after it finishes.
            return Future.Value()
                         .Then(() => context.ExecuteCommand(new BuyItemCommand(def.key, def.price, new[] { award })))
                         .Then(result =>
                         {
                             // Analytics runs for every command result, before the Full check, and
                             // logs nothing for other price types.
                             switch (def.price.type)
                             {
                                 case PriceType.Ads:
                                     m_analytics.WatchCollectionRewardedAd(def.key, def.rarity);
                                     break;
                                 case PriceType.Gold:
                                 case PriceType.Ticket:
                                     m_analytics.BuyItem(def.key, def.rarity);
                                     break;
                                 case PriceType.Real:
                                     m_analytics.PurchaseItem(def.key, def.rarity);
                                     break;
                             }
                         })
                         .Then(result =>
                         {
                             // onClick runs only for a Full result; any other result leaves the
                             // tile to update through its state atom.
                             if (result == BuyItemCommandResult.Full)
                             {
                                 onClick?.Invoke();
                             }
                         });
        }
        /// <summary>
        /// Declared last but initialized before any constructor body, so they exist before derived
        /// scenes create tiles.
        /// </summary>
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly PriceHelper m_priceHelper = new PriceHelper();
        private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
    }
}
