using System;
using Photon.Pun;

namespace Assets.game.scenes.pvpGame
{
	/// <summary>
	/// Lets a race state machine run the steps that only the room's master client may take.
	/// </summary>
	public static class PhotonMasterExtensions
	{
		/// <summary>
		/// Runs the action at once on the master client and does nothing on the others.
		/// </summary>
		public static void PhotonMasterAction(this IPvpStateMachine stateMachine, Action action)
		{
			if (PhotonNetwork.IsMasterClient)
			{
				action();
			}
		}
	}
}
