using System.IO;
using UnityEngine;

namespace DraneTro.Config.Resources
{
	/// <summary>
	/// Configs shipped inside the app: Get("items.json") is the text of the Resources text asset
	/// "config/items" (the key without its extension).
	/// </summary>
	public class ResourcesConfig : IConfig
	{
		private const string FOLDER = "config/";

		/// <summary>
		/// Configs built into the app have no version of their own.
		/// </summary>
		public string version
		{
			get { return "0"; }
		}

		/// <summary>
		/// The app build the configs ship in.
		/// </summary>
		public string build
		{
			get { return Application.version; }
		}

		public string Get(string key)
		{
			return UnityEngine.Resources.Load<TextAsset>(FOLDER + Path.ChangeExtension(key, null)).text;
		}
	}
}
