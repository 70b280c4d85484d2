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

        /// <summary>Seconds each Frame() advances the clock (before Time.timeScale).</summary>
        public static float frameDeltaTime = 1f / 60f;

        /// <summary>Set once Application.Quit() was called.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods of the loaded assemblies, once per process.</summary>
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
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (attr != null && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                            found.Add(new KeyValuePair<int, MethodInfo>(LoadOrder(attr.loadType), m));
                    }
                }
            }
            foreach (var e in found.OrderBy(e => e.Key))
            {
                try { e.Value.Invoke(null, null); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            }
        }

        private static int LoadOrder(RuntimeInitializeLoadType t)
        {
            switch (t)
            {
                case RuntimeInitializeLoadType.SubsystemRegistration: return 0;
                case RuntimeInitializeLoadType.AfterAssembliesLoaded: return 1;
                case RuntimeInitializeLoadType.BeforeSplashScreen: return 2;
                case RuntimeInitializeLoadType.BeforeSceneLoad: return 3;
                default: return 4;
            }
        }

        /// <summary>One frame: starts, fixed steps, updates, coroutines, late updates, end of frame, destroys.</summary>
        public static void Frame()
        {
            Boot();
            var dt = frameDeltaTime;
            Time.frameCount++;
            Time.s_unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.s_deltaTime = dt * Time.timeScale;
            Time.s_time += Time.s_deltaTime;

            Lifecycle.RunPendingStarts();

            Time.fixedUnscaledTime = Time.unscaledTime;
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.s_inFixedUpdate = true;
                try
                {
                    Lifecycle.CallStarted("FixedUpdate");
                    Coroutines.Resume(Coroutines.FixedUpdate);
                }
                finally
                {
                    Time.s_inFixedUpdate = false;
                }
            }

            Lifecycle.CallStarted("Update");
            AsyncOperation.TickAll();
            Coroutines.Resume(Coroutines.NextFrame);
            ParticleSystem.SimulateAll();
            Lifecycle.CallStarted("LateUpdate");
            Lifecycle.CallStarted("OnGUI");
            Coroutines.Resume(Coroutines.EndOfFrame);
            Lifecycle.ProcessDestroys();
            Input.EndFrame();
        }

        /// <summary>Runs frames until at least the given seconds of unscaled time have passed.</summary>
        public static void Run(float seconds)
        {
            var frames = (int)Math.Ceiling(seconds / frameDeltaTime - 1e-3);
            for (var i = 0; i < frames; i++) Frame();
        }

        /// <summary>OnApplicationQuit to every active behaviour, then PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            Lifecycle.CallActive("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        public static void Pause(bool paused) { Lifecycle.CallActive("OnApplicationPause", paused); }

        public static void Focus(bool focused) { Lifecycle.CallActive("OnApplicationFocus", focused); }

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
            frameDeltaTime = 1f / 60f;
        }
    }
}
