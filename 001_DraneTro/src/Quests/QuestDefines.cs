/*
 * Collects the string keys that quest code works with, grouped into properties, dynamic variables,
 * tags and filters, with each field holding only its text.
 */
namespace DraneTro.Quests {
    public static class QuestDefines {
        public static class Properties {
            /// <summary>
            /// These are static fields rather than constants, so they can be reassigned at run time
            /// and cannot be used as switch case labels or attribute arguments.
            /// </summary>
            public static string GameLosses = "game_losses";
            public static string Score = "score";
            public static string Flips = "flips";
            public static string Gold = "gold";
        }

        public static class DynamicVariables {
            public static string BetterScore = "betterscore";
        }

        public static class Tags {
            public static string EndOfGame = "game";
            public static string EndOfPerfectFlipsRow = "perfect_flips_row";
            public static string EndOfSingleSpeedFlipsRow = "slow_flips_row";
        }

        public static class Filters {
            public static string SoCloseFlip = "nearly_flip";
            public static string PerfectFlip = "perfect_flip";
            public static string SlowSpeed = "slow_speed";
            public static string NormalSpeed = "normal_speed";
            public static string FastSpeed = "fast_speed";
            public static string VeryFastSpeed = "veryfast_speed";
        }
    }
}
