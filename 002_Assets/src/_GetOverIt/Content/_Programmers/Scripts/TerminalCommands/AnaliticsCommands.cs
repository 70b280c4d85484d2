/*
 * Registers a terminal command, taking no arguments, that opens the Google Mobile Ads mediation
 * test suite for a fixed app id.
 */
using CommandTerminal;
using GoogleMobileAdsMediationTestSuite.Api;
using DraneTro.Unity;


namespace _GetOverIt.Content._Programmers.Scripts.TerminalCommands
{
    public static class AnaliticsCommands
    {
        [RegisterCommand("admob.show.testsuite", Help = "show Google MobileAds MediationTestSuite", MaxArgCount = 0, MinArgCount = 0)]
        public static void ShowTestSuite(CommandArg[] args)
        {
            var appId = "ca-app-pub-0000000000000000~0000000000";
            // Show is passed to Engine.RunOnGameThread rather than called directly from the
            // command callback.
            Engine.RunOnGameThread(() => MediationTestSuite.Show(appId));
        }
    }
}
