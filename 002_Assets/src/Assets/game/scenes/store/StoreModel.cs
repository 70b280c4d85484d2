using DraneTro.Arch.Attributes;
using DraneTro.Arch.Model;
using DraneTro.Arch.View;

namespace Assets.game.scenes.store
{
	/// <summary>
	/// This path must stay equal to the matching IL2CPPGenerated registration.
	/// </summary>
	[AttachView("prefabs/store/DEV ActionButton Template"), Entity("PlayerProfile")]
	public class StoreGodAdsToggleModel : BindableModel
	{
	}

	[AttachView("prefabs/store/DEV ActionButton Template"), Entity("PlayerProfile")]
	public class StoreGodStarterpackRenewModel : BindableModel
	{
	}

	[AttachView("prefabs/store/DEV ActionButton Template"), Entity("PlayerProfile")]
	public class StoreGodBonusRenewModel : BindableModel
	{
	}

	[AttachView("prefabs/store/NoAds Template"), Entity("PlayerProfile")]
	public class StoreNoAdsModel : BindableModel
	{
	}

	[AttachView("prefabs/store/Starterpack Item Template")]
	public class StoreStarterpackModel : BindableModel
	{
	}

	[AttachView("prefabs/store/Bonus Item Template")]
	public class StoreBonusModel : BindableModel
	{
	}

	/// <summary>
	/// No fixed path here: the view depends on the entity's products flag.
	/// </summary>
	[AttachViewResolver(typeof(StorePurchaseModelViewResolver))]
	public class StorePurchaseModel : BindableModel
	{
		public class StorePurchaseModelViewResolver : IViewResolver<StorePurchaseModel>
    {
      public string ResolveView(StorePurchaseModel model)
      {
				// True selects the purchasable item view, false the disabled item view.
				bool products = model.GetEntity().GetValue<bool>("products");
				return products ? "store/purchase/Item" : "store/purchase/ItemDisabled";
      }
    }
	}
}
