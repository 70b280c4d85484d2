/*
 * Opponent search screen model whose only member is a cancel action.
 */
using System;

namespace Assets.game.views.pvpSearchOpponent
{
	public interface IPvpSearchOpponent
	{
		Action onCancel { get; }
    }
}
