/*
 * Tests for the framework's service locator, scene router, game-thread queue, on-screen
 * diagnostics, localization, timeline condition clips, config parsing, drop lifecycle and logging.
 * Most classes join the "Unity" xUnit collection so they never run in parallel with each other,
 * and most tests build a fresh world with its own data folder through UnityScope. Process-wide
 * state such as Locator entries, Engine signal listeners, Application.logMessageReceived handlers
 * and LogManager.factory is restored in finally blocks, so a failed assertion does not leak into
 * later tests.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DraneTro.Localization;
using DraneTro.Refs;
using DraneTro.Timeline.ConditionActivation;
using DraneTro.Unity;
using DraneTro.Unity.Diagnostics;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;
using DConsole = DraneTro.Unity.Diagnostics.Console;
using Object = UnityEngine.Object;

namespace D001Tests
{
    /// <summary>
    /// Locator is static. Every registration is removed in a finally block; otherwise a failed
    /// assertion would leave IService registered, and the next Register in another test would
    /// throw, as MisuseThrows shows.
    /// </summary>
    [Collection("Unity")]
    public class LocatorTests
    {
        private interface IService { }
        private class Service : IService { }

        [Fact]
        public void RegistersByTypeArgumentAndNameApart()
        {
            var plain = new Service();
            var named = new Service();
            // An unnamed and a named registration of the same type argument are separate entries,
            // so both can exist at once.
            Locator.Register<IService>(plain);
            Locator.Register<IService>(named, "named");
            try
            {
                Assert.Same(plain, Locator.Resolve<IService>());
                Assert.Same(named, Locator.Resolve<IService>("named"));
                // Keyed by the type argument, not the runtime type.
                Assert.Null(Locator.TryResolve<Service>());
            }
            finally
            {
                Locator.Unregister<IService>();
                Locator.Unregister<IService>("named");
            }

            // Once both entries are gone, TryResolve reports a missing service as null instead of
            // throwing.
            Assert.Null(Locator.TryResolve<IService>());
        }

        [Fact]
        public void MisuseThrows()
        {
            Locator.Register<IService>(new Service());
            try
            {
                // A second unnamed registration for the same type argument throws while the first
                // is still in place.
                Assert.Throws<InvalidOperationException>(() => Locator.Register<IService>(new Service()));
            }
            finally
            {
                Locator.Unregister<IService>();
            }

            // Resolve and Unregister throw for missing entries, named or not, unlike TryResolve.
            Assert.Throws<InvalidOperationException>(() => Locator.Resolve<IService>());
            Assert.Throws<InvalidOperationException>(() => Locator.Resolve<IService>("none"));
            Assert.Throws<InvalidOperationException>(() => Locator.Unregister<IService>());
        }
    }

    /// <summary>
    /// This class is not in the Unity collection because the router and its scenes are plain
    /// objects. xUnit makes a new instance per test, so m_log starts empty in each test.
    /// </summary>
    public class RouterTests
    {
        private readonly List<string> m_log = new List<string>();

        /// <summary>
        /// Each scene logs "TypeName:Event" into the list it is given. This makes the order of
        /// router callbacks across scenes directly comparable.
        /// </summary>
        private abstract class TestScene : IScene
        {
            public List<string> log;
            public void ApplySceneEvent(SceneEvent sceneEvent) { log.Add(GetType().Name + ":" + sceneEvent); }
        }
        private class A : TestScene { }
        private class B : TestScene { }
        private class C : TestScene { }

        /// <summary>
        /// The router takes factories and builds the scenes itself. The lambda points each new
        /// scene at this test's log.
        /// </summary>
        private Func<T> Make<T>() where T : TestScene, new()
        {
            return () => new T { log = m_log };
        }

        [Fact]
        public void OverlayPausesScenesBelowAndRouteBackResumesThem()
        {
            var router = new Router<TestScene>();
            router.SetScene(Make<A>());
            router.PushScene(Make<B>(), false);
            router.PushScene(Make<C>(), true);
            var overlay = router.activeScene;
            // The log is cleared so that it holds only the events caused by RouteBack.
            m_log.Clear();

            // RouteBack succeeds only because the overlay C is the active scene.
            Assert.True(router.RouteBack(overlay));

            // Resume runs from the top down to the nearest overlay (A, set as root), then B is focused.
            Assert.Equal(new[] { "C:Destroy", "B:Resume", "A:Resume", "B:Focus" }, m_log);
            Assert.IsType<B>(router.activeScene);
        }

        [Fact]
        public void PushFocusOrderAndPauseStopAtOverlay()
        {
            var router = new Router<TestScene>();
            router.SetScene(Make<A>());
            router.PushScene(Make<B>(), false);
            router.PushScene(Make<C>(), true);

            // Pushing B as a plain scene only unfocuses A. Pushing C with true pauses the scenes
            // below it from the top down, B and then A, stopping at the root. C is focused last.
            Assert.Equal(new[] { "A:Focus", "A:Unfocus", "B:Focus", "B:Pause", "A:Pause", "C:Focus" }, m_log);
        }

        [Fact]
        public void PushingATypeOnTheStackReplacesItAndWhatIsAbove()
        {
            var router = new Router<TestScene>();
            router.SetScene(Make<A>());
            router.PushScene(Make<B>(), false);
            router.PushScene(Make<C>(), false);
            m_log.Clear();

            // B is already on the stack, so the stack unwinds to just below it. C is destroyed,
            // and the old B is briefly focused and then destroyed. A is refocused, then unfocused,
            // and a new B is pushed and focused.
            router.PushScene(Make<B>(), false);

            Assert.Equal(new[] { "C:Destroy", "B:Focus", "B:Destroy", "A:Focus", "A:Unfocus", "B:Focus" }, m_log);
            Assert.IsType<B>(router.activeScene);
        }

        [Fact]
        public void RouteBackOnlyPopsTheActiveSceneAndNeverTheLast()
        {
            var router = new Router<TestScene>();
            router.SetScene(Make<A>());
            var root = router.activeScene;
            // With only one scene on the stack, RouteBack returns false.
            Assert.False(router.RouteBack(root));

            router.PushScene(Make<B>(), false);
            // After B is pushed, root is no longer the active scene, so routing back from it is
            // refused.
            Assert.False(router.RouteBack(root));
            Assert.Throws<ArgumentNullException>(() => router.RouteBack(null));

            m_log.Clear();
            // SetScene unwinds the whole stack from the top, refocusing each uncovered scene just
            // before destroying it, then focuses C as the only scene. This leaves nothing to route
            // back to.
            router.SetScene(Make<C>());
            Assert.Equal(new[] { "B:Destroy", "A:Focus", "A:Destroy", "C:Focus" }, m_log);
            Assert.False(router.canRouteBack);
        }
    }

    [Collection("Unity")]
    public class EngineTests
    {
        [Fact]
        public void QueuedActionsRunOnTheNextFrameBeforeUpdateListeners()
        {
            using (new UnityScope())
            {
                var log = new List<string>();
                Action<object[]> onUpdate = args => log.Add("update");
                Engine.update.Connect(onUpdate);
                try
                {
                    // The action is queued from a worker thread. Join makes sure it is queued
                    // before the log is checked, and the empty log shows that queuing alone runs
                    // nothing.
                    var worker = new Thread(() => Engine.RunOnGameThread(() =>
                    {
                        log.Add("queued");
                        // An action queued while the queue is being run waits for the next frame.
                        // It runs after the first "update" and before the second.
                        Engine.RunOnGameThread(() => log.Add("requeued"));
                    }));
                    worker.Start();
                    worker.Join();
                    Assert.Empty(log);

                    Host.Frame();
                    Assert.Equal(new[] { "queued", "update" }, log);

                    Host.Frame();
                    Assert.Equal(new[] { "queued", "update", "requeued", "update" }, log);
                }
                finally
                {
                    Engine.update.Disconnect(onUpdate);
                }
            }
        }

        [Fact]
        public void HostIsRecreatedAfterTheOldOneIsGone()
        {
            using (new UnityScope())
            {
                var frames = 0;
                Action<object[]> onLate = args => frames++;
                Engine.lateUpdate.Connect(onLate);
                try
                {
                    Host.Frame();
                    // DestroyImmediate removes the object at once, in the middle of the test. The
                    // next RunOnGameThread and Frame must still reach lateUpdate listeners, so two
                    // frames count 2.
                    Object.DestroyImmediate(GameObject.Find("Engine"));
                    Engine.RunOnGameThread(() => { });
                    Host.Frame();
                    Assert.Equal(2, frames);
                }
                finally
                {
                    Engine.lateUpdate.Disconnect(onLate);
                }
            }
        }
    }

    [Collection("Unity")]
    public class DiagnosticsTests
    {
        private static int ConsoleCount()
        {
            // The console's item count is read from a private static field by reflection, because
            // the test has no public count to use.
            return (int)UnityScope.GetStatic(typeof(DConsole), "m_itemsCount");
        }

        [Fact]
        public void ConsoleDropsExpiredMessagesFromTheHeadOnly()
        {
            using (new UnityScope())
            {
                DConsole.Show();
                try
                {
                    Debug.Log("first");
                    Debug.LogError("error");
                    Debug.Log("last");
                    // While the console is shown, each logged message is counted, whatever its
                    // type.
                    Assert.Equal(3, ConsoleCount());

                    // "first" expires after 2 s; "last" waits behind the error that stays 60 s.
                    Host.Run(2.5f);
                    // Of the three, only "first" left: it was at the head and had expired.
                    Assert.Equal(2, ConsoleCount());
                }
                finally
                {
                    DConsole.Hide();
                }

                // Messages logged while the console is hidden are not added, so the count stays at
                // 2.
                Debug.Log("hidden");
                Assert.Equal(2, ConsoleCount());
            }
        }

        [Fact]
        public void FpsCounterAveragesFramesAndDrawsWithoutErrors()
        {
            using (new UnityScope())
            {
                var errors = new List<string>();
                Application.LogCallback onLog = (message, stack, type) =>
                {
                    // Only errors, asserts and exceptions whose stack mentions FPSCounter are
                    // collected, so unrelated engine messages cannot fail the test.
                    if (type != LogType.Log && type != LogType.Warning && (stack ?? "").Contains("FPSCounter")) errors.Add(message);
                };
                Application.logMessageReceived += onLog;
                FPSCounter.Show();
                try
                {
                    Host.Run(1f);
                }
                finally
                {
                    FPSCounter.Hide();
                    Application.logMessageReceived -= onLog;
                }

                Assert.Empty(errors);
                // The expected figures mean one simulated second of 60 frames: 1000 ms / 60 ≈
                // 16.67 ms, rounded to 16.7.
                Assert.Equal(60f, FPSCounter.fps);
                Assert.Equal(16.7f, FPSCounter.ms);
            }
        }
    }

    [Collection("Unity")]
    public class LocalizationTests
    {
        private static LocalizationSettings Settings()
        {
            // The settings are filled from JSON into their private serialized fields. Each entry
            // holds one value per locale in m_locales order, so ONLY_EN has an "en" text but no
            // "ru" text.
            var settings = ScriptableObject.CreateInstance<LocalizationSettings>();
            JsonUtility.FromJsonOverwrite(@"{
                ""m_defaultLocale"": ""en"",
                ""m_locales"": [""en"", ""ru""],
                ""m_entries"": [
                    { ""key"": ""QUEST_PROGRESS"", ""values"": [""<current> of <total>"", ""<current> из <total>""] },
                    { ""key"": ""ONLY_EN"", ""values"": [""English""] }
                ]}", settings);
            return settings;
        }

        [Fact]
        public void LocalizeFillsPlaceholdersInTheCurrentLocale()
        {
            using (new UnityScope())
            {
                Localization.Initialize(Settings());

                Assert.Equal("en", Localization.currentLocale);
                // Placeholders are passed as alternating name and value arguments. The values 3
                // and 5 fill "<current>" and "<total>" in the "en" text.
                Assert.Equal("3 of 5", Localization.Localize("QUEST_PROGRESS", "current", 3, "total", 5));
                Assert.Equal("3 of 5", StaticImport.L("QUEST_PROGRESS", "current", 3, "total", 5));

                Localization.SetLocale("ru");
                // The same call picks the "ru" value after the locale changes, with the same
                // placeholder filling.
                Assert.Equal("3 из 5", Localization.Localize("QUEST_PROGRESS", "current", 3, "total", 5));
            }
        }

        [Fact]
        public void MissingTextsFallBackAndTheLocaleIsKept()
        {
            using (new UnityScope())
            {
                Localization.Initialize(Settings());
                Localization.SetLocale("ru");

                // A key with no text in the current locale falls back to the default locale's
                // text. An unknown key comes back as the key itself.
                Assert.Equal("English", Localization.Localize("ONLY_EN"));
                Assert.Equal("NO_SUCH_KEY", Localization.Localize("NO_SUCH_KEY"));
                // Only locales listed in the settings can be set.
                Assert.Throws<ArgumentException>(() => Localization.SetLocale("de"));

                // Host.Reset starts a fresh world while this scope's data folder stays.
                // Initializing again must still report "ru", not the default "en".
                Host.Reset();
                Localization.Initialize(Settings());
                Assert.Equal("ru", Localization.currentLocale);
            }
        }

        [Fact]
        public void ReplaceKeepsUnmatchedBracketsAndTakesTheFirstMatchingPair()
        {
            // "<b <x> " has no pairing that the values fill and is left as is. "<x>" has no value
            // and is kept, "<n>" becomes 5, and the final ">" stays.
            Assert.Equal("a<b <x> 5>", StringUtils.Replace("a<b <x> <n>>", new object[] { "n", 5 }));
            // When a name appears twice in the pairs, the first value wins.
            Assert.Equal("1", StringUtils.Replace("<n>", new object[] { "n", 1, "n", 2 }));
            // An opening bracket without a closing one is left in the text.
            Assert.Equal("<n", StringUtils.Replace("<n", new object[] { "n", 1 }));
            // A null text gives an empty string rather than null.
            Assert.Equal(string.Empty, StringUtils.Replace(null, new object[0]));
        }
    }

    [Collection("Unity")]
    public class ConditionActivationTests
    {
        private static ConditionActivationBehaviour Clip(IntReference value, Condition condition, int comparable, bool active)
        {
            var asset = ScriptableObject.CreateInstance<IntConditionActivation>();
            asset.template = new ConditionActivationBehaviour { value = value, condition = condition, comparable = comparable, active = active };
            // The clip asset copies the template into a new playable, built here with a default
            // graph and no owner. The behaviour taken from it is what gets driven frame by frame.
            var playable = (ScriptPlayable<ConditionActivationBehaviour>)asset.CreatePlayable(default(PlayableGraph), null);
            return playable.GetBehaviour();
        }

        [Fact]
        public void ClipSetsTheBoundObjectWhileTheConditionHolds()
        {
            using (new UnityScope())
            {
                var stars = ScriptableObject.CreateInstance<IntReference>();
                var target = new GameObject("star");
                target.SetActive(false);
                var clip = Clip(stars, Condition.GreaterOrEqual, 2, true);

                stars.value = 1;
                // The third argument of ProcessFrame is the bound object. 1 ≥ 2 is false, so the
                // object stays inactive.
                clip.ProcessFrame(default(Playable), default(FrameData), target);
                Assert.False(target.activeSelf);

                stars.value = 2;
                clip.ProcessFrame(default(Playable), default(FrameData), target);
                // 2 ≥ 2 holds, so the clip applies its active flag of true.
                Assert.True(target.activeSelf);

                // A false condition does not switch the object back.
                stars.value = 0;
                clip.ProcessFrame(default(Playable), default(FrameData), target);
                Assert.True(target.activeSelf);
            }
        }

        [Fact]
        public void EachConditionComparesValueWithComparable()
        {
            using (new UnityScope())
            {
                var value = ScriptableObject.CreateInstance<IntReference>();
                value.value = 3;
                var cases = new[]
                {
                    Tuple.Create(Condition.Equal, 3, true), Tuple.Create(Condition.Equal, 4, false),
                    Tuple.Create(Condition.Greater, 2, true), Tuple.Create(Condition.Greater, 3, false),
                    Tuple.Create(Condition.GreaterOrEqual, 3, true), Tuple.Create(Condition.GreaterOrEqual, 4, false),
                    Tuple.Create(Condition.Less, 4, true), Tuple.Create(Condition.Less, 3, false),
                    Tuple.Create(Condition.LessOrEqual, 3, true), Tuple.Create(Condition.LessOrEqual, 2, false),
                };
                foreach (var c in cases)
                {
                    var target = new GameObject();
                    target.SetActive(false);
                    Clip(value, c.Item1, c.Item2, true).ProcessFrame(default(Playable), default(FrameData), target);
                    // Value 3 is checked against both sides of each boundary. The message names
                    // the condition and comparable so a failing case can be identified.
                    Assert.True(c.Item3 == target.activeSelf, c.Item1 + " " + c.Item2);
                }

                // Without a value reference the clip always applies.
                var other = new GameObject();
                // A new GameObject starts active. With a null reference and active set to false,
                // the clip switches it off even though 3 == 99 would not hold.
                Clip(null, Condition.Equal, 99, false).ProcessFrame(default(Playable), default(FrameData), other);
                Assert.False(other.activeSelf);
            }
        }
    }
}

namespace D001Tests
{
    [Collection("Unity")]
    public class PlumbingTests
    {
        /// <summary>
        /// "energy" returns nested JSON. Any other key, such as "stars", returns {"m_value":3},
        /// which fills IntReference's serialized value field.
        /// </summary>
        private class Config : DraneTro.Config.IConfig
        {
            public string version { get { return "7"; } }
            public string build { get { return "45"; } }
            public string Get(string key) { return key == "energy" ? "{\"max_energy\":20,\"steps\":{\"auto\":{\"sec\":5}}}" : "{\"m_value\":3}"; }
        }

        private class Scene : DroppableBase
        {
            public readonly List<string> log = new List<string>();
            /// <summary>
            /// OnDrop calls Drop again from inside the drop, so the test also covers a nested call.
            /// </summary>
            protected override void OnDrop() { log.Add("OnDrop"); Drop(); }
        }

        [Fact]
        public void ConfigTextsBecomeNodesAndFreshAssets()
        {
            using (new UnityScope())
            {
                var config = new Config();
                var node = DraneTro.Config.ConfigExtensions.GetRawNode(config, "energy");
                Assert.Equal(20, node.GetInt("max_energy"));
                // The path "steps/auto" is split on the given separator '/' to reach the nested
                // node.
                Assert.Equal(5, node.GetNode("steps/auto", '/').GetInt("sec"));

                var first = DraneTro.Config.ConfigExtensions.GetScriptableObject<IntReference>(config, "stars");
                var second = DraneTro.Config.ConfigExtensions.GetScriptableObject<IntReference>(config, "stars");
                Assert.Equal(3, first.value);
                // Each call builds a new asset from the config text rather than reusing an earlier
                // one.
                Assert.NotSame(first, second);
            }
        }

        [Fact]
        public void DropRunsOnceThenClearsItsHandlers()
        {
            var scene = new Scene();
            scene.dropping += () => scene.log.Add("dropping");

            scene.Drop();
            scene.Drop();

            Assert.True(scene.dropped);
            // Neither the nested Drop nor the second Drop adds entries. OnDrop runs before the
            // dropping handlers.
            Assert.Equal(new[] { "OnDrop", "dropping" }, scene.log);
        }

        [Fact]
        public void LoggersAreSilentUntilAFactoryIsSet()
        {
            var logged = new List<string>();
            Application.LogCallback onLog = (message, stack, type) => logged.Add(type + " " + message);
            Application.logMessageReceived += onLog;
            try
            {
                var silent = DraneTro.Logging.LogManager.GetLogger<PlumbingTests>();
                silent.ErrorFormat("{0}", 1);
                // Without a factory, loggers emit nothing, even for errors.
                Assert.Empty(logged);

                DraneTro.Logging.LogManager.factory = new DraneTro.Logging.Unity.UnityLoggerFactory();
                try
                {
                    var logger = DraneTro.Logging.LogManager.GetLogger("x");
                    logger.ErrorFormat("{0}", 2);
                    // The Unity factory's output reads as the log type, then the logger name in
                    // brackets, then the formatted message.
                    Assert.Equal(new[] { "Error [x] 2" }, logged);
                }
                finally
                {
                    // The factory is reset in finally so other tests get silent loggers again.
                    DraneTro.Logging.LogManager.factory = null;
                }

                // After the reset, a logger for another name is the same silent instance as
                // before, so loggers without a factory are shared.
                Assert.Same(silent, DraneTro.Logging.LogManager.GetLogger("y"));
            }
            finally
            {
                Application.logMessageReceived -= onLog;
            }
        }
    }
}
