// Stand-in for OEPFramework's EngineLoopManager: GameLoop runs each engine loop from the matching
// Unity message. Nothing in the game registers work on a loop, so running one has nothing to do.
namespace OEPFramework
{
    public static class EngineLoopManager
    {
        public static void Execute(int loop)
        {
        }
    }
}
