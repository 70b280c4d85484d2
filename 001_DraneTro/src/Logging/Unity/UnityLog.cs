/*
 * Implements ILog on the Unity console; the prefix is built once per logger, and the Format
 * methods run string.Format before prefixing, so braces in the name are never read as
 * placeholders.
 */
namespace DraneTro.Logging.Unity {
    /// <summary>
    /// Debug goes to Debug.Log, Warn to Debug.LogWarning and Error to Debug.LogError, as
    /// "[name] message".
    /// </summary>
    internal sealed class UnityLog : ILog
    {
        /// <summary>
        /// Built once so each call only concatenates; the name "Quest" gives "[Quest] ".
        /// </summary>
        private readonly string m_prefix;

        public UnityLog(string name)
        {
            m_prefix = "[" + name + "] ";
        }

        public void Debug(object obj)
        {
            UnityEngine.Debug.Log(m_prefix + obj);
        }

        public void DebugFormat(string format, params object[] args)
        {
            // A format whose placeholders reach past args throws FormatException here, before
            // anything is logged.
            UnityEngine.Debug.Log(m_prefix + string.Format(format, args));
        }

        public void Warn(object obj)
        {
            UnityEngine.Debug.LogWarning(m_prefix + obj);
        }

        public void WarnFormat(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(m_prefix + string.Format(format, args));
        }

        public void Error(object obj)
        {
            UnityEngine.Debug.LogError(m_prefix + obj);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(m_prefix + string.Format(format, args));
        }
    }
}
