/*
 * Accepts any result-less ICommand rather than one specific type and returns a Future.
 */
using DraneTro.Async;

namespace Assets.game
{
	public interface IHandlerWrapper
	{
		Future Handle(ICommand command);
	}
}
