// Stand-in for CommandTerminal's RegisterCommandAttribute: marks a static method taking
// CommandArg[] as a terminal command. MaxArgCount -1 means no upper limit.
using System;

namespace CommandTerminal
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class RegisterCommandAttribute : Attribute
    {
        public string Name { get; private set; }
        public string Help { get; set; }
        public int MinArgCount { get; set; }
        public int MaxArgCount { get; set; }
        public CommandPermissionLevel PermissionLevel { get; set; }

        public RegisterCommandAttribute(string name)
        {
            Name = name;
            MaxArgCount = -1;
        }

        public RegisterCommandAttribute(string name, CommandPermissionLevel permissionLevel) : this(name)
        {
            PermissionLevel = permissionLevel;
        }
    }
}
