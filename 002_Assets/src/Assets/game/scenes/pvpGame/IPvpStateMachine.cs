/*
 * PvP state driver: Start, Stop, a time-after-end flag, and a Listen call that registers a string
 * state callback.
 */
using System;

namespace Assets.game.scenes.pvpGame
{
	public interface IPvpStateMachine
	{
		bool IsTimeAfterEnd { get; }

		void Start();

		void Stop();

		void Listen(Action<string> setState);
	}
}
