namespace DraneTro.Logging.Unity {
    /// <summary>
    /// Hands out loggers that write through UnityEngine.Debug, each line prefixed with the logger
    /// name.
    /// </summary>
    public sealed class UnityLoggerFactory : ILogFactory
    {
        public ILog GetLogger(string name)
        {
            return new UnityLog(name);
        }
    }
}
