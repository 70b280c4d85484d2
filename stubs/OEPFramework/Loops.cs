// Stand-in for OEPFramework's Loops: the ids of the engine loops that EngineLoopManager runs.
namespace OEPFramework
{
    public static class Loops
    {
        public const int UPDATE = 0;
        public const int FIXED_UPDATE = 1;
        public const int LATE_UPDATE = 2;
        public const int LEGACY_GUI = 3;

        /// <summary>
        /// The ids are fixed here, so there is nothing to set up.
        /// </summary>
        public static void Setup()
        {
        }
    }
}
