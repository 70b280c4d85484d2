/*
 * Six logging calls at three levels, each taking either an object or a format string with its
 * arguments.
 */
namespace DraneTro.Logging {
    /// <summary>
    /// Logger handed out by LogManager.
    /// </summary>
    public interface ILog {
        void Debug(object obj);

        void DebugFormat(string format, params object[] args);

        void Warn(object obj);

        void WarnFormat(string format, params object[] args);

        void Error(object obj);

        void ErrorFormat(string format, params object[] args);
    }
}
