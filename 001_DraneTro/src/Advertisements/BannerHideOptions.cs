using System;

namespace DraneTro.Advertisements
{
	/// <summary>
	/// None destroys the banner; DontDestroy only hides it, to be shown again without reloading.
	/// </summary>
	[Flags]
	public enum BannerHideOptions
	{
		None = 0,
		DontDestroy = 1,
	}
}
