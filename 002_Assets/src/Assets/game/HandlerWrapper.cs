/*
 * Adapts a typed command handler to the untyped IHandlerWrapper interfaces, for commands with and
 * without a result. It casts the incoming command to the handler's command type, so a command of
 * another type throws InvalidCastException.
 */
using DraneTro.Async;

namespace Assets.game {
  public class HandlerWrapper<TCommandHandler, TCommand, TResult> : IHandlerWrapper<TResult> where TCommandHandler : ICommandHandler<TCommand, TResult> where TCommand : ICommand<TResult> {
    private TCommandHandler m_handler;

    public HandlerWrapper(TCommandHandler handler) {
      m_handler = handler;
    }

    public Future<TResult> Handle(ICommand<TResult> command) {
      return m_handler.Execute((TCommand)command);
    }
  }

  public class HandlerWrapper<TCommandHandler, TCommand> : IHandlerWrapper where TCommandHandler : ICommandHandler<TCommand> where TCommand : ICommand {
    private TCommandHandler m_handler;

    public HandlerWrapper(TCommandHandler handler) {
      m_handler = handler;
    }

    public Future Handle(ICommand command) {
      return m_handler.Execute((TCommand)command);
    }
  }
}
