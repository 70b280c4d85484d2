/*
 * Before the first scene loads, fills per-attribute registries with the attribute instances that
 * each listed type is meant to carry. Command handlers are mapped to the command types they
 * handle, and store models are mapped to the prefab paths used for their views. StorePurchaseModel
 * is mapped to a view-resolver type instead of a path. For each attribute type, MarkGenerated is
 * called before that type's Register calls.
 */
using UnityEngine;
using Assets.game;
using Assets.game.scenes.commands;
using Assets.game.scenes.store;
using DraneTro.Arch.View;

public class IL2CPPGenerated
{
    /// <summary>
    /// BeforeSceneLoad makes Unity run this once at startup, before the Awake or Start of any scene
    /// object, so code running there sees these registrations.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    private static void Register()
    {
        GetCustomAttributesHack<CommandHandlerAttribute>.MarkGenerated();
        GetCustomAttributesHack<CommandHandlerAttribute>.Register(typeof(BuyItemCommandHandler), new CommandHandlerAttribute[] { new CommandHandlerAttribute(typeof(BuyItemCommand)) });
        GetCustomAttributesHack<CommandHandlerAttribute>.Register(typeof(GrabWeekBonusCommandHandler), new CommandHandlerAttribute[] { new CommandHandlerAttribute(typeof(GrabWeekBonusCommand)) });

        GetCustomAttributesHack<AttachViewAttribute>.MarkGenerated();
        // All three developer models share one action-button prefab path.
        GetCustomAttributesHack<AttachViewAttribute>.Register(typeof(StoreGodAdsToggleModel), new AttachViewAttribute[] { new AttachViewAttribute("prefabs/store/DEV ActionButton Template") });
        GetCustomAttributesHack<AttachViewAttribute>.Register(typeof(StoreGodStarterpackRenewModel), new AttachViewAttribute[] { new AttachViewAttribute("prefabs/store/DEV ActionButton Template") });
        GetCustomAttributesHack<AttachViewAttribute>.Register(typeof(StoreGodBonusRenewModel), new AttachViewAttribute[] { new AttachViewAttribute("prefabs/store/DEV ActionButton Template") });
        // The paths must match the AttachView attributes on the store model classes exactly.
        GetCustomAttributesHack<AttachViewAttribute>.Register(typeof(StoreNoAdsModel), new AttachViewAttribute[] { new AttachViewAttribute("prefabs/store/NoAds Template") });
        GetCustomAttributesHack<AttachViewAttribute>.Register(typeof(StoreStarterpackModel), new AttachViewAttribute[] { new AttachViewAttribute("prefabs/store/Starterpack Item Template") });
        GetCustomAttributesHack<AttachViewAttribute>.Register(typeof(StoreBonusModel), new AttachViewAttribute[] { new AttachViewAttribute("prefabs/store/Bonus Item Template") });

        GetCustomAttributesHack<AttachViewResolverAttribute>.MarkGenerated();
        // This type gets a resolver class rather than a fixed prefab path.
        GetCustomAttributesHack<AttachViewResolverAttribute>.Register(typeof(StorePurchaseModel), new AttachViewResolverAttribute[] { new AttachViewResolverAttribute(typeof(StorePurchaseModel.StorePurchaseModelViewResolver)) });
    }
}
