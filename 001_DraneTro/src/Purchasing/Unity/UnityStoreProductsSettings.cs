using UnityEngine;

namespace DraneTro.Purchasing.Unity
{
	/// <summary>
	/// Maps the game's product aliases to store product ids; the two arrays are parallel. A name
	/// that is not listed maps to itself, so products whose alias is their id need no entry.
	/// </summary>
	[CreateAssetMenu(fileName = "UnityStore", menuName = "DraneTro/Purchasing/Unity Store Products")]
	public class UnityStoreProductsSettings : ScriptableObject
	{
		[SerializeField]
		private string[] m_aliases = new string[0];

		[SerializeField]
		private string[] m_ids = new string[0];

		public string GetIdByAlias(string alias)
		{
			int index = System.Array.IndexOf(m_aliases, alias);
			return index >= 0 ? m_ids[index] : alias;
		}

		public string GetAliasById(string id)
		{
			int index = System.Array.IndexOf(m_ids, id);
			return index >= 0 ? m_aliases[index] : id;
		}
	}
}
