/*
 * Extension methods that read a JSON string from IConfig by key and return it either as a RawNode
 * or as a new ScriptableObject of type T.
 */
using OEPFramework;
using UnityEngine;

namespace DraneTro.Config
{
	public static class ConfigExtensions
	{
		//----------------------------------
		#region Methods
		public static RawNode GetRawNode(this IConfig config , string key)
		{
			string json = config.Get(key);
			return RawNodeUtils.FromJSON(json);
		}

		public static T GetScriptableObject<T>(this IConfig config , string key) where T : ScriptableObject
		{
			string json = config.Get(key);
			var instance = ScriptableObject.CreateInstance<T>();
			// Fields that are absent from the JSON keep the defaults of the new instance.
			JsonUtility.FromJsonOverwrite(json, instance);
			return instance;
		}
		#endregion
	}
}
