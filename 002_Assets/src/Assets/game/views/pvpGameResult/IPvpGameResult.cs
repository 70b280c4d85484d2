/*
 * PvP result model: title, rating and double texts, the backpack items, and quit and double
 * actions.
 */
using System;
using DraneTro.Async;
using DraneTro.Arch.View;

namespace Assets.game.views.pvpGameResult
{
	public interface IPvpGameResult
	{
		IAtom<string> title { get; }
		IAtom<string> rating { get; }
		IAtom<string> doubleText { get; }
		ICollectionViewModel backpack { get; }
		Action onQuit { get; }
        Action onDouble { get; }
    }
}
