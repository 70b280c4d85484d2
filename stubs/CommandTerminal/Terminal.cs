// Stand-in for CommandTerminal's Terminal: the shell that runs typed command lines, and Log,
// which writes terminal lines to the Unity log. The shell registers the commands on first use.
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
                if (s_shell == null)
                {
                    s_shell = new CommandShell();
                    s_shell.RegisterCommands();
                }
                return s_shell;
            }
        }

        public static void Log(string format, params object[] args)
        {
            Log(TerminalLogType.Message, format, args);
        }

        public static void Log(TerminalLogType type, string format, params object[] args)
        {
            var text = args == null || args.Length == 0 ? format : string.Format(format, args);
            switch (type)
            {
                case TerminalLogType.Warning:
                    Debug.LogWarning(text);
                    break;
                case TerminalLogType.Error:
                    Debug.LogError(text);
                    break;
                default:
                    Debug.Log(text);
                    break;
            }
        }
    }
}
