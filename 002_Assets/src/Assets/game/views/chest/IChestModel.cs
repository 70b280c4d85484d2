/*
 * Chest popup model: a collection of items and a grab action.
 */
using System;
using DraneTro.Arch.View;

namespace Assets.game.views.chest
{
	public interface IChestModel
	{
		ICollectionViewModel items { get; }
		Action onGrab { get; }
	}
}
