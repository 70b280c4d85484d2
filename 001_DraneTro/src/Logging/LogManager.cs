/*
 * Routes logger requests through a swappable global factory that starts out silent; type-based
 * lookups reduce to the type's short name.
 */
using System;

namespace DraneTro.Logging {
    public static class LogManager
    {
        private static ILogFactory m_factory = new EmptyLogFactory();
        public static ILogFactory factory {
            get { return m_factory; }
            // Assigning null puts back a silent factory, so factory is never null.
            set { m_factory = value ?? new EmptyLogFactory(); }
        }

        public static ILog GetLogger<T>() {
            return GetLogger(typeof(T));
        }
        
        public static ILog GetLogger(Type type) {
            return GetLogger(type.Name);
        }

        public static ILog GetLogger(string name) {
            return factory.GetLogger(name);
        }
    }
}
