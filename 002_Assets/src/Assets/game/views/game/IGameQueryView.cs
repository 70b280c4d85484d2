/*
 * Query view that is shown by an integer id and hidden, with both calls returning Futures.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.game
{
	public interface IGameQueryView
	{
		Future Show(int id);
		Future Hide();
    }
}
