/*
 * Implements ILog as a logger that discards everything: every level reports disabled and every
 * write method does nothing.
 */
namespace DraneTro.Logging {
    internal sealed class EmptyLog : ILog
    {
        /// <summary>
        /// Callers that check these flags before building a message can skip that work, since all
        /// three always return false.
        /// </summary>
        public bool isDebugEnabled {
            get {
                return false;
            }
        }

		public bool isErrorEnabled {
            get {
                return false;
            }
        }
        
		public bool isWarnEnabled {
            get {
                return false;
            }
        }

		public void Debug(object obj)
		{
		}

        public void DebugFormat(string format, params object[] args)
		{
		}

		public void Error(object obj)
		{
		}
		
		public void ErrorFormat(string format, params object[] args)
		{
		}

		public void Warn(object obj)
		{
		}
		
        public void WarnFormat(string format, params object[] args)
		{
		}
    }
}
