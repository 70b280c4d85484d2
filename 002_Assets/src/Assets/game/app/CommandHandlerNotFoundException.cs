/*
 * Exception naming the command type with no handler, returned as an error future by AppContext's
 * generic ExecuteCommand.
 */
using System;

namespace Assets.game.app
{
    public class CommandHandlerNotFoundException : Exception
    {
        public CommandHandlerNotFoundException(Type commandType)
            : base(string.Format("Handler for command of type {0} not found", commandType.Name))
        {
        }
    }
}
