using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameHost
{
    /// <summary>
    /// `dotnet run --project host`: loads the first scene, then runs frames in about real time and
    /// takes the player's typed lines from standard input until `quit`, the end of the input or the
    /// game's own Application.Quit().
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            if (Environment.GetEnvironmentVariable("HOST_TRACE") != null) Application.logMessageReceived += (c, st, t) => { if (t == LogType.Exception) Console.WriteLine(st); };
            SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[host] Unity scene '" + scene.name + "' is not written here and loaded empty (no level, race or menu backdrop objects).");
            HostShell.LoadFirstScene();
            // The preloader shows unchanged while the app sets up over about a second of frames.
            HostShell.Settle(2f);

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            while (!Host.quitRequested)
            {
                string line;
                if (lines.TryTake(out line, 16))
                {
                    if (!HostShell.Run(line, Console.Out)) return 0;
                }
                else if (lines.IsCompleted)
                {
                    Host.Quit();
                    return 0;
                }
                else
                {
                    Host.Frame();
                }
            }
            Console.WriteLine("[host] The game called Application.Quit(); the host stops.");
            return 0;
        }
    }
}
