/*
 * Hands out one shared silent logger for any name, ignoring the name.
 */
namespace DraneTro.Logging {
    internal sealed class EmptyLogFactory : ILogFactory
    {
        private static readonly EmptyLog m_emptyLog = new EmptyLog();
        
        public ILog GetLogger(string name)
        {
            return m_emptyLog;
        }
    }
}
