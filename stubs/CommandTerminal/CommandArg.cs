// Stand-in for CommandTerminal's CommandArg: one word of a typed command line, read as text or
// parsed as an int. A word that is not an int issues a shell error and reads as 0.
using System.Globalization;

namespace CommandTerminal
{
    public struct CommandArg
    {
        public string String { get; private set; }

        public CommandArg(string text)
        {
            String = text;
        }

        public int Int
        {
            get
            {
                int value;
                if (int.TryParse(String, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
                Terminal.Shell.IssueErrorMessage(string.Format("Incorrect type for {0}, expected <int>", String));
                return 0;
            }
        }
    }
}
