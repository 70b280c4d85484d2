/*
 * A barrier placed at the start point. Load reuses one already in the scene or spawns the
 * "PvpBlock" resource at the StartPoint position; Close activates its object and Open deactivates
 * it.
 */
using DraneTro;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.scenes.pvpGame
{
	public class PvpBlock : MonoBehaviour
	{
		public static PvpBlock Load()
		{
			var found = FindObjectOfType<PvpBlock>();
			if (found != null)
				return found;
			
			var point = FindObjectOfType<StartPoint>();
			var pvpBlock = Resources.Load<PvpBlock>("PvpBlock");
			return Instantiate(pvpBlock, point.transform.position, Quaternion.identity);
		}

		public void Open()
		{
			gameObject.SetActive(false);
		}

		public void Close()
		{
			gameObject.SetActive(true);
		}
	}
}
