namespace DraneTro.Logging {
    /// <summary>
    /// Source of named loggers; LogManager.factory decides which one the whole app uses.
    /// </summary>
    public interface ILogFactory {
        ILog GetLogger(string name);
    }
}
