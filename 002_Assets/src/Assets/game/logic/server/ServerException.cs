/*
 * Exception carrying a ServerErrorCode. It is built either from a code, which also becomes the
 * message, or from a message, which sets the code to Error.
 */
#region

using System;

#endregion

namespace Assets.game.logic.server
{
    public class ServerException : Exception
    {
        public ServerErrorCode errorCode { get; private set; }

        public ServerException(ServerErrorCode errorCode) : base(errorCode.ToString())
        {
            this.errorCode = errorCode;
        }

        public ServerException(String message) : base(message)
        {
            errorCode = ServerErrorCode.Error;
        }
    }
}
