/*
 * Chest view with an unlock point, and show and hide calls that return Futures.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.game
{
	public interface IGameChestView
	{
		Vector3 unlockPoint { get; }

		Future Show();
		Future Hide();
    }
}
