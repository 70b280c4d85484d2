/*
 * Exception that keeps a ServerConnectionError code in its error property and builds its message
 * as the code, a colon, then the given text.
 */
using System;

namespace DraneTro.Server
{
    public class ServerConnectionException : Exception
    {
        public ServerConnectionError error { get; private set; }

        public ServerConnectionException(ServerConnectionError error, string message)
            : base(error + ": " + message)
        {
            this.error = error;
        }
    }
}
