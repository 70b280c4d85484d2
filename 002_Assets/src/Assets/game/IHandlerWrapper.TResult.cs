/*
 * Accepts any ICommand<TResult> rather than one command type and returns its Future.
 */
using DraneTro.Async;

namespace Assets.game
{
	public interface IHandlerWrapper<TResult>
	{
		Future<TResult> Handle(ICommand<TResult> command);
	}
}
