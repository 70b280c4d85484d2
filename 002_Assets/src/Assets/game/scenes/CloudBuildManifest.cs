using UnityEngine;

namespace Assets.game.scenes
{
	/// <summary>
	/// Cloud build info: a build number and a target name.
	/// </summary>
	internal class CloudBuildManifest
	{
		/// <summary> 
		/// Current cloud build number.
		/// </summary>
		public int buildNumber = 0;

		/// <summary>
		/// Current cloud build target name.
		/// </summary> 
		public string cloudBuildTargetName = string.Empty;
	}
}
