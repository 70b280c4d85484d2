// Stand-in for CommandTerminal's CommandShell: finds the static methods marked [RegisterCommand]
// in the loaded assemblies and runs a typed line "name arg1 \"arg two\"" with its CommandArgs.
// A line it cannot run sets IssuedErrorMessage and logs it as a terminal error.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace CommandTerminal
{
    public class CommandShell
    {
        readonly Dictionary<string, CommandInfo> m_commands = new Dictionary<string, CommandInfo>(StringComparer.OrdinalIgnoreCase);

        public IDictionary<string, CommandInfo> Commands { get { return m_commands; } }

        public string IssuedErrorMessage { get; private set; }

        public void RegisterCommands()
        {
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var attributeAssembly = typeof(RegisterCommandAttribute).Assembly;
            foreach (var assembly in CommandAssemblies(attributeAssembly))
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (var type in types)
                {
                    if (type == null) continue;
                    foreach (var method in type.GetMethods(flags))
                    {
                        var attribute = method.GetCustomAttribute<RegisterCommandAttribute>();
                        if (attribute == null) continue;
                        var parameters = method.GetParameters();
                        if (parameters.Length != 1 || parameters[0].ParameterType != typeof(CommandArg[]))
                        {
                            IssueErrorMessage(string.Format("Method {0}.{1} must take CommandArg[] to be the command {2}", type.FullName, method.Name, attribute.Name));
                            continue;
                        }
                        if (m_commands.ContainsKey(attribute.Name))
                        {
                            IssueErrorMessage(string.Format("Command {0} is already registered", attribute.Name));
                            continue;
                        }
                        m_commands.Add(attribute.Name, new CommandInfo(method, attribute));
                    }
                }
            }
        }

        // The assemblies that can mark a command: this one and those referencing it, including
        // ones that a loaded assembly references but that are not loaded yet.
        static List<Assembly> CommandAssemblies(Assembly attributeAssembly)
        {
            var name = attributeAssembly.GetName().Name;
            var result = new List<Assembly>();
            var pending = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            var seen = new HashSet<string>();
            while (pending.Count > 0)
            {
                var assembly = pending.Dequeue();
                if (assembly.IsDynamic || !seen.Add(assembly.FullName)) continue;
                var references = assembly.GetReferencedAssemblies();
                if (assembly != attributeAssembly && !references.Any(a => a.Name == name)) continue;
                result.Add(assembly);
                foreach (var reference in references)
                {
                    if (seen.Contains(reference.FullName)) continue;
                    try
                    {
                        pending.Enqueue(Assembly.Load(reference));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return result;
        }

        public void RunCommand(string line)
        {
            IssuedErrorMessage = null;
            var words = Split(line);
            if (words.Count == 0) return;

            CommandInfo command;
            if (!m_commands.TryGetValue(words[0], out command))
            {
                IssueErrorMessage(string.Format("Command {0} could not be found", words[0]));
                return;
            }

            var args = new CommandArg[words.Count - 1];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = new CommandArg(words[i + 1]);
            }

            var min = command.Attribute.MinArgCount;
            var max = command.Attribute.MaxArgCount;
            if (args.Length < min || (max >= 0 && args.Length > max))
            {
                var expected = min == max ? min.ToString() : max < 0 ? "at least " + min : min + " to " + max;
                IssueErrorMessage(string.Format("{0} takes {1} argument(s), got {2}", command.Name, expected, args.Length));
                return;
            }

            try
            {
                command.Method.Invoke(null, new object[] { args });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public void IssueErrorMessage(string message)
        {
            IssuedErrorMessage = message;
            Terminal.Log(TerminalLogType.Error, "{0}", message);
        }

        static List<string> Split(string line)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false, inWord = false;
            foreach (var c in line ?? string.Empty)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    inWord = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (inWord) words.Add(word.ToString());
                    word.Length = 0;
                    inWord = false;
                }
                else
                {
                    word.Append(c);
                    inWord = true;
                }
            }
            if (inWord) words.Add(word.ToString());
            return words;
        }
    }
}
