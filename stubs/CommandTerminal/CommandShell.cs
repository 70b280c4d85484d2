// Stand-in for CommandTerminal's CommandShell: on creation it finds the static methods marked
// [RegisterCommand] in the loaded assemblies that reference this one; RunCommand runs a typed line "name arg1 arg2" with
// the words after the name as CommandArgs. A line it cannot run sets IssuedErrorMessage and logs it
// as a terminal error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CommandTerminal
{
    public class CommandShell
    {
        readonly Dictionary<string, (MethodInfo method, RegisterCommandAttribute attribute)> m_commands = new Dictionary<string, (MethodInfo, RegisterCommandAttribute)>(StringComparer.OrdinalIgnoreCase);

        public string IssuedErrorMessage { get; private set; }

        internal CommandShell()
        {
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var stubs = typeof(CommandShell).Assembly.GetName().Name;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || !assembly.GetReferencedAssemblies().Any(a => a.Name == stubs)) continue;
                foreach (var type in assembly.GetTypes())
                {
                    foreach (var method in type.GetMethods(flags))
                    {
                        var attribute = method.GetCustomAttribute<RegisterCommandAttribute>();
                        // A later method registered under the same name silently replaces the
                        // earlier one in this stub, unlike CommandTerminal, which reports that the
                        // command is already defined and keeps the first.
                        if (attribute != null) m_commands[attribute.Name] = (method, attribute);
                    }
                }
            }
        }

        public void RunCommand(string line)
        {
            IssuedErrorMessage = null;
            var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;

            (MethodInfo method, RegisterCommandAttribute attribute) command;
            if (!m_commands.TryGetValue(words[0], out command))
            {
                IssueErrorMessage(string.Format("Command {0} could not be found", words[0]));
                return;
            }

            var args = new CommandArg[words.Length - 1];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = new CommandArg(words[i + 1]);
            }

            if (args.Length < command.attribute.MinArgCount || (command.attribute.MaxArgCount >= 0 && args.Length > command.attribute.MaxArgCount))
            {
                IssueErrorMessage(string.Format("Command {0} cannot take {1} argument(s)", words[0], args.Length));
                return;
            }

            command.method.Invoke(null, new object[] { args });
        }

        internal void IssueErrorMessage(string message)
        {
            IssuedErrorMessage = message;
            Terminal.Log(TerminalLogType.Error, "{0}", message);
        }
    }
}
