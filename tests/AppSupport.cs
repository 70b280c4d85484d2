using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.game;
using Assets.game.app;
using Assets.game.scenes;
using Assets.game.views;
using D001Tests;
using DraneTro.Advertisements;
using DraneTro.Async;
using DraneTro.Unity;
using GameHost;
using UnityEngine;

/// <summary>
/// The game started the way the host program starts it: a temporary persistent data folder, the
/// first scene's root objects from HostShell (GameLoop's Awake builds AppRouter and App), then
/// frames until the main menu shows. A returning player (the default) has finished the first-launch
/// tutorial, which otherwise opens level 1 instead of the menu; seed runs on the fresh PlayerPrefs
/// first. Dispose takes back the app's static hooks and clears the Locator and the view pool.
/// </summary>
sealed class AppBoot : IDisposable
{
    readonly UnityScope m_scope = new UnityScope(false);

    /// <summary>Log lines since the boot, errors prefixed with their type, exceptions followed by their stack.</summary>
    public readonly List<string> log = new List<string>();

    public AppBoot(bool firstLaunch = false, Action seed = null)
    {
        ClearStatics();
        Application.logMessageReceived += OnLog;
        try
        {
            if (!firstLaunch) PlayerPrefs.SetInt("Tutor." + Defines.Tutorial.StartFromGame, 1);
            if (seed != null) seed();
            HostShell.LoadFirstScene();
            if (firstLaunch) return;
            RunUntil(() => appRouter.currentSceneIsMainScroll && GameLoop.app.currenciesView != null);
            Run(0.5f);
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    public IAppRouter router { get { return GameLoop.router; } }

    public AppRouter appRouter { get { return GameLoop.router; } }

    public IAppScene scene { get { return GameLoop.router.activeScene; } }

    public string sceneName { get { return GameLoop.router.activeScene.GetType().Name; } }

    public string dir { get { return m_scope.dir; } }

    public T Get<T>() { return Locator.Resolve<T>(); }

    /// <summary>Frames for the given game seconds.</summary>
    public void Run(float seconds) { Host.Run(seconds); }

    /// <summary>Frames (about a millisecond of real time each) until done() holds, for at most 10 s.</summary>
    public void RunUntil(Func<bool> done, float seconds = 10f)
    {
        for (var frame = 0; frame < seconds * 60f && !done(); frame++)
        {
            Host.Frame();
            System.Threading.Thread.Sleep(1);
        }
        if (!done()) throw new InvalidOperationException("still on " + sceneName + "\n" + Show() + string.Join("\n", log));
    }

    /// <summary>The host's tap, then a second of frames; throws if no such button shows.</summary>
    public void Tap(string objectName)
    {
        if (!HostShell.Tap(objectName)) throw new InvalidOperationException("no button " + objectName + " on\n" + Show());
        Run(1f);
    }

    /// <summary>The host's type: fills the input field and ends the edit, then a second of frames.</summary>
    public void Type(string objectName, string text)
    {
        if (!HostShell.Type(objectName + " " + text)) throw new InvalidOperationException("no input " + objectName + " on\n" + Show());
        Run(1f);
    }

    /// <summary>The host's `show`: the active views with their texts and buttons.</summary>
    public string Show() { return HostShell.Show(); }

    /// <summary>Any host line (a terminal command, wait...); returns what the host printed.</summary>
    public string Line(string line)
    {
        var output = new StringWriter();
        HostShell.Run(line, output);
        return output.ToString();
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        log.Add(type == LogType.Log ? condition : type + ": " + condition + (type == LogType.Exception ? "\n" + stackTrace : ""));
    }

    public void Dispose()
    {
        var app = GameLoop.app;
        if (app != null)
        {
            Future.UnobservedError -= Handler<Action<Exception>>(app, "OnFutureUnhandledException");
            AppDomain.CurrentDomain.UnhandledException -= Handler<UnhandledExceptionEventHandler>(app, "OnDomainUnhandledException");
            Engine.applicationPause.Disconnect(Handler<Action<object[]>>(app, "OnApplicationPause"));
            Engine.applicationQuit.Disconnect(Handler<Action<object[]>>(app, "OnApplicationQuit"));
        }
        // Views left alive would go on reacting to the next test's data.
        foreach (var root in UnityEngine.SceneManagement.SceneManager.AllRoots()) if (root) UnityEngine.Object.DestroyImmediate(root);
        Application.logMessageReceived -= OnLog;
        Advertisement.SetPreInterstitialHook(null);
        Advertisement.SetPostInterstitialHook(null);
        Advertisement.SetPreRewardedHook(null);
        Advertisement.SetPostRewardedHook(null);
        Advertisement.SetNoFillRewardedHook(null);
        ClearStatics();
        m_scope.Dispose();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
    }

    static T Handler<T>(object target, string method) where T : class
    {
        var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        return Delegate.CreateDelegate(typeof(T), target, info) as T;
    }

    /// <summary>
    /// Empties the Locator, the UIViews pool (static, and stale once the objects are gone) and the
    /// failed futures not yet reported, and forgets the last click time, which the reset clock
    /// would otherwise read as in the future.
    /// </summary>
    static void ClearStatics()
    {
        typeof(ClickExtension).GetField("m_lastClickTime", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, float.MinValue);
        foreach (var type in new[] { typeof(Locator), typeof(UIViews), typeof(Future) })
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                var value = field.GetValue(null);
                if (value is System.Collections.IDictionary) ((System.Collections.IDictionary)value).Clear();
                if (value is System.Collections.IList) ((System.Collections.IList)value).Clear();
            }
    }
}
