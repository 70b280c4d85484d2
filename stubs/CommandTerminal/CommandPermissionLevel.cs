// Stand-in for the CommandTerminal fork's CommandPermissionLevel: the levels that commands are
// registered with. The shell records a command's level; nothing in the game says how levels rank,
// so no level is refused.
namespace CommandTerminal
{
    public enum CommandPermissionLevel
    {
        Dev,
        Root,
        Server,
    }
}
