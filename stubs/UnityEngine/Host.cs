// Stand-in for Unity's player loop: the frame driver that only the host program and tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private static bool s_booted;

        /// <summary>Seconds each Frame() advances the clock.</summary>
        private const float FrameDeltaTime = 1f / 60f;

        /// <summary>Set once Application.Quit() was called.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods of the loaded assemblies (BeforeSceneLoad ones first), once per process.</summary>
        public static void Boot()
        {
            if (s_booted) return;
            s_booted = true;
            try { Assembly.Load("Game"); } catch (Exception) { }
            var found = new List<KeyValuePair<int, MethodInfo>>();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var an = asm.GetName().Name;
                if (asm.IsDynamic || an.StartsWith("System") || an.StartsWith("Microsoft") || an == "mscorlib" || an == "netstandard" || an.StartsWith("xunit") || an == "Newtonsoft.Json") continue;
                foreach (var t in TypeIndex.TypesOf(asm))
                {
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (attr != null && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                            found.Add(new KeyValuePair<int, MethodInfo>(attr.loadType == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1, m));
                    }
                }
            }
            foreach (var e in found.OrderBy(e => e.Key))
            {
                try { e.Value.Invoke(null, null); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            }
        }

        /// <summary>One frame: starts, fixed steps, updates, coroutines, late updates, end of frame, destroys.</summary>
        public static void Frame()
        {
            Boot();
            Time.frameCount++;
            Time.s_unscaledDeltaTime = FrameDeltaTime;
            Time.unscaledTime += FrameDeltaTime;
            Time.s_deltaTime = FrameDeltaTime;
            Time.s_time += Time.s_deltaTime;

            Lifecycle.RunPendingStarts();

            while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-5f)
            {
                Time.s_fixedTime += Time.fixedDeltaTime;
                Time.s_inFixedUpdate = true;
                try
                {
                    Lifecycle.CallStarted("FixedUpdate");
                    Coroutines.Resume(Coroutines.Phase.FixedUpdate);
                }
                finally
                {
                    Time.s_inFixedUpdate = false;
                }
            }

            Lifecycle.CallStarted("Update");
            AsyncOperation.TickAll();
            Coroutines.Resume(Coroutines.Phase.AfterUpdate);
            ParticleSystem.SimulateAll();
            Lifecycle.CallStarted("LateUpdate");
            Lifecycle.CallStarted("OnGUI");
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            Lifecycle.ProcessDestroys();
            Input.EndFrame();
        }

        /// <summary>Runs frames until at least the given seconds of unscaled time have passed.</summary>
        public static void Run(float seconds)
        {
            var frames = (int)Math.Ceiling(seconds / FrameDeltaTime - 1e-3);
            for (var i = 0; i < frames; i++) Frame();
        }

        /// <summary>OnApplicationQuit to every active behaviour, then PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            Lifecycle.CallActive("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        public static void Pause(bool paused) { Lifecycle.CallActive("OnApplicationPause", paused); }

        /// <summary>For tests: drops every object without callbacks and clears time, coroutines, PlayerPrefs in memory, scenes, input and loaded assets.</summary>
        public static void Reset()
        {
            Lifecycle.Reset();
            Coroutines.Reset();
            AsyncOperation.Reset();
            Time.Reset();
            PlayerPrefs.ResetMemory();
            SceneManagement.SceneManager.Reset();
            Resources.ResetCache();
            Input.Reset();
            ParticleSystem.Reset();
            Application.ResetPaths();
            quitRequested = false;
        }
    }
}
