/*
 * Exception type that carries only a message, for failures in the crypt code.
 */
using System;

namespace DraneTro.Security.Crypt
{
    public class CryptException : Exception
    {
        public CryptException(string message)
            : base(message)
        {
        }
    }
}
