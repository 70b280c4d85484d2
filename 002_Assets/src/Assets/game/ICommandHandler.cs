/*
 * Handles one command type that has no result and returns a plain Future.
 */
using DraneTro.Async;

namespace Assets.game
{
	public interface ICommandHandler<TCommand> : IHasWrapper where TCommand : ICommand
	{
		Future Execute(TCommand command);
	}
}
