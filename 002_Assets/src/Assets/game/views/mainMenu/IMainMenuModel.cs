/*
 * Main menu model: PvE counter and PvP lock texts, a pvpLocked flag, and play and PvP actions.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.mainMenu
{
	public interface IMainMenuModel
	{
		IAtom<string> pveCounterText { get; }
		IAtom<string> pvpLockText { get; }
		IAtom<bool> pvpLocked { get; }
		Action onPlay { get; }
		Action onPvp { get; }
    }
}
