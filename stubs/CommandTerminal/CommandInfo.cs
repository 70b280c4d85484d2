// Stand-in for CommandTerminal's CommandInfo: a registered command, its method and its limits.
using System.Reflection;

namespace CommandTerminal
{
    public class CommandInfo
    {
        public string Name { get; private set; }
        public MethodInfo Method { get; private set; }
        public RegisterCommandAttribute Attribute { get; private set; }

        public CommandInfo(MethodInfo method, RegisterCommandAttribute attribute)
        {
            Name = attribute.Name;
            Method = method;
            Attribute = attribute;
        }
    }
}
