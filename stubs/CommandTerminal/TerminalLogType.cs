// Stand-in for CommandTerminal's TerminalLogType: how a terminal line is written to the log.
namespace CommandTerminal
{
    public enum TerminalLogType
    {
        Message,
        Warning,
        Error,
    }
}
