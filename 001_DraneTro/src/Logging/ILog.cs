namespace DraneTro.Logging {
    /// <summary>
    /// Logger handed out by LogManager; the enabled flags let callers skip building messages that
    /// would be discarded.
    /// </summary>
    public interface ILog {
        bool isDebugEnabled { get; }

        bool isWarnEnabled { get; }

        bool isErrorEnabled { get; }

        void Debug(object obj);

        void DebugFormat(string format, params object[] args);

        void Warn(object obj);

        void WarnFormat(string format, params object[] args);

        void Error(object obj);

        void ErrorFormat(string format, params object[] args);
    }
}
