// Stand-in for OEPFramework's Loops: the ids of the engine loops that EngineLoopManager runs.
namespace OEPFramework
{
    public static class Loops
    {
        public static int UPDATE = -1;
        public static int FIXED_UPDATE = -1;
        public static int LATE_UPDATE = -1;
        public static int LEGACY_GUI = -1;

        /// <summary>
        /// Gives each loop its id; call before anything registers work on a loop.
        /// </summary>
        public static void Setup()
        {
            UPDATE = 0;
            FIXED_UPDATE = 1;
            LATE_UPDATE = 2;
            LEGACY_GUI = 3;
        }
    }
}
