using AOT;

namespace Microsoft.AppCenter.Unity
{
    /// <summary>
    /// Possible values (higher number = more logs):
    /// - Verbose
    /// - Debug
    /// - Info : default
    /// - Warn
    /// - Error
    /// - Assert
    /// - None : disable all logs
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// The values match Android's log priority numbers. A level passes messages at its own
        /// number or above, so Verbose (2) shows the most and None (8) shows nothing.
        /// </summary>
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7,
        None = 8
    }
}
