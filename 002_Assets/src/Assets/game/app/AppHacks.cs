/*
 * Debug switches for an on-screen log console and an FPS counter. They are stored in PlayerPrefs
 * so they persist across launches, restored when the app loads, and toggled at runtime through
 * terminal commands.
 */
using Assets.game.logic;
using DraneTro.Unity;
using DraneTro.Unity.Diagnostics;
using CommandTerminal;
using UnityEngine;

namespace Assets.game.app {
  static class AppHacks {
    public static bool consoleEnabled {
      get {
        // A missing key falls back to GetDefaultVisible, which returns 0, so both overlays stay
        // hidden until enabled.
        return PlayerPrefs.GetInt("apphacks.console", GetDefaultVisible()) == 1;
      }
      set {
        PlayerPrefs.SetInt("apphacks.console", value ? 1 : 0);
      }
    }

    public static bool fpsEnabled {
      get {
        return PlayerPrefs.GetInt("apphacks.fps", GetDefaultVisible()) == 1;
      }
      set {
        PlayerPrefs.SetInt("apphacks.fps", value ? 1 : 0);
      }
    }

    static int GetDefaultVisible() {
      return 0;
    }

    [RuntimeInitializeOnLoadMethod]
    static void Initialize() {
      if (consoleEnabled) DraneTro.Unity.Diagnostics.Console.Show();
      if (fpsEnabled) FPSCounter.Show();
    }

    [RegisterCommand("app.fps", CommandPermissionLevel.Server, MaxArgCount = 1, MinArgCount = 1)]
    static void CommandFps(CommandArg[] args) {
      // Any argument other than exactly on, such as ON or off, turns the counter off and saves
      // that choice.
      fpsEnabled = args[0].String == "on";
      if (fpsEnabled) FPSCounter.Show();
      else FPSCounter.Hide();
    }

    [RegisterCommand("app.log", CommandPermissionLevel.Server, MaxArgCount = 1, MinArgCount = 1)]
    static void CommandConsole(CommandArg[] args) {
      consoleEnabled = args[0].String == "on";
      if (consoleEnabled) DraneTro.Unity.Diagnostics.Console.Show();
      else DraneTro.Unity.Diagnostics.Console.Hide();
    }
  }
}
