// Stand-in for CommandTerminal's Terminal: the shell that runs typed command lines (created, with
// its commands, on first use), and Log, which writes terminal lines to the Unity log.
using UnityEngine;

namespace CommandTerminal
{
    public static class Terminal
    {
        static CommandShell s_shell;

        public static CommandShell Shell
        {
            get
            {
                if (s_shell == null) s_shell = new CommandShell();
                return s_shell;
            }
        }

        public static void Log(string format, params object[] args)
        {
            Log(TerminalLogType.Message, format, args);
        }

        public static void Log(TerminalLogType type, string format, params object[] args)
        {
            var text = args.Length == 0 ? format : string.Format(format, args);
            if (type == TerminalLogType.Error) Debug.LogError(text);
            else if (type == TerminalLogType.Warning) Debug.LogWarning(text);
            else Debug.Log(text);
        }
    }
}
