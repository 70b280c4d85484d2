/*
 * Four bot difficulty levels with implicit codes 0 to 3.
 */
namespace _GetOverIt.Content._Programmers.Scripts.Character.Bot
{
    public enum BotDifficulty
    {
        Easy, Medium, Hard, Expert
    }
}
