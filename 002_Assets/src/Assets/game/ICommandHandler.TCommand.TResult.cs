/*
 * Handles one command type that yields a TResult and returns a Future of it.
 */
using DraneTro.Async;

namespace Assets.game
{
	public interface ICommandHandler<TCommand, TResult> : IHasWrapper where TCommand : ICommand<TResult>
	{
		Future<TResult> Execute(TCommand command);
	}
}
