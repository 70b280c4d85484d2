/*
 * Exception that keeps a SocialErrorCode in ErrorCode. Its message is the code's name alone, or
 * the name, a colon and the extra text.
 */
using System;

namespace DraneTro.Social
{
    public class SocialException : Exception
    {
        public SocialErrorCode ErrorCode { get; private set; }

        public SocialException(SocialErrorCode error)
            : base(error.ToString())
        {
            ErrorCode = error;
        }

        public SocialException(SocialErrorCode error, string message)
            : base(error + ": " + message)
        {
            ErrorCode = error;
        }
    }
}
