/*
 * Exercises four services without booting the app: ProtectedInt's checksum round trip,
 * QuestSystem's counting and persistence, Advertisement's provider fallback and rewarded hooks,
 * and the AdMob provider's handling of overlapping requests. Advertisement keeps static state, so
 * that test restores it in a finally block. Quest builds quest assets by writing their serialized
 * private fields, and FakeProvider answers every show call with one scripted future.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using D001Tests;
using DraneTro.Advertisements;
using DraneTro.Advertisements.Providers;
using DraneTro.Async;
using DraneTro.Quests;
using DraneTro.Security;
using DraneTro.Storage;
using UnityEngine;
using Xunit;

namespace ServicesTests
{
    [Collection("Unity")]
    public class ServicesTests
    {
        [Fact]
        public void ProtectedIntDetectsTamperedSource()
        {
            int value, checksum, constant;
            // The three parts are treated as opaque here; they are only fed back through
            // SetSource.
            new ProtectedInt("gold", 100).GetSource(out value, out checksum, out constant);

            var restored = new ProtectedInt("gold", 0);
            restored.SetSource(value, checksum, constant);
            Assert.True(restored.IsValid);
            Assert.Equal(100, restored.Value);

            // The value changed by one no longer matches the checksum, so IsValid turns false.
            restored.SetSource(value + 1, checksum, constant);
            Assert.False(restored.IsValid);

            // The same parts under another name are rejected, so the name takes part in the check.
            var other = new ProtectedInt("tickets", 0);
            other.SetSource(value, checksum, constant);
            Assert.False(other.IsValid);
        }

        [Fact]
        public void QuestSystemCountsRevealedQuestsAndUnlocksOnApply()
        {
            using (new UnityScope())
            {
                var settings = ScriptableObject.CreateInstance<QuestSystemSettings>();
                // gold_10 counts property gold toward a constant total of 10. better counts
                // property score toward a total read from the dynamic variable betterscore.
                UnityScope.SetField(settings, "m_quests", new[] { Quest("gold_10", "gold", 10, null), Quest("better", "score", 0, "betterscore") });
                IStorage storage = new PlayerPrefsStorage();

                var system = new QuestSystem(settings, storage);
                system.RegisterDynamicVariable("betterscore", () => 5);
                // Applying each changed quest at once lets the test read unlock state right after
                // every increment.
                system.questChanged += q => q.Apply();
                var gold = system.GetQuest("gold_10");

                // The quest is not revealed yet, so this increment is not counted.
                system.IncrementProperty("gold", 6);
                Assert.Equal(0, gold.value);

                gold.Reveal();
                system.IncrementProperty("gold", 6);
                system.IncrementProperty("score", 9);
                // Only the 6 added after Reveal counts, and 6 is below 10, so the quest stays
                // locked.
                Assert.Equal(6, gold.value);
                Assert.False(gold.unlocked);
                // better was never revealed, so score's 9 is ignored, while its total comes from
                // the registered lambda (5).
                Assert.Equal(0, system.GetQuest("better").value);
                Assert.Equal(5, system.GetQuest("better").total);

                // 6 + 6 = 12 reaches the total of 10, so the quest unlocks.
                system.IncrementProperty("gold", 6);
                Assert.True(gold.unlocked);

                // A fresh QuestSystem on the same storage restores 12 and the unlocked flag, so
                // progress is persisted and not clamped to the total.
                var reloaded = new QuestSystem(settings, storage).GetQuest("gold_10");
                Assert.Equal(12, reloaded.value);
                Assert.True(reloaded.unlocked);
            }
        }

        [Fact]
        public void AdvertisementFallsBackToTheNextProviderAndEndsNoFillAsCancel()
        {
            var calls = new List<string>();
            var stats = new List<AdRequestStats>();
            Action<AdRequestStats> onStats = stats.Add;
            // first fails every show with NoFills for placement chest; second succeeds every time.
            var empty = new FakeProvider("first", () => Future.Error(new AdNotAvailableException("Rewarded", "chest", AdNotAvailableReason.NoFills)));
            var served = new FakeProvider("second", () => Future.Value());
            Advertisement.Initialize(new IAdvertisementProvider[] { empty, served });
            Advertisement.SetPreRewardedHook(() => { calls.Add("pre"); return Future.Value(); });
            Advertisement.SetPostRewardedHook(() => { calls.Add("post"); return Future.Value(); });
            Advertisement.SetNoFillRewardedHook(() => { calls.Add("nofill"); return Future.Value(); });
            Advertisement.AdRequestProcessed += onStats;
            var scope = new UnityScope();
            try
            {
                UnityScope.Await(Advertisement.ShowRewarded("chest"));
                // One stats record lists both attempts in order: first with NoFills, then second
                // with None.
                Assert.Equal(new[] { AdNotAvailableReason.NoFills, AdNotAvailableReason.None }, stats[0].Requests.Select(r => r.Result));
                Assert.Same(served, stats[0].Requests[1].Provider);

                // With only the failing provider left, the request ends as AdCanceledException.
                // The hooks run pre, post, then nofill.
                Advertisement.Initialize(new IAdvertisementProvider[] { empty });
                Assert.IsType<AdCanceledException>(UnityScope.ErrorOf(Advertisement.ShowRewarded("chest")));
                Assert.Equal(new[] { "pre", "post", "pre", "post", "nofill" }, calls);
            }
            finally
            {
                // Clears static hooks, the handler and providers so later tests start without
                // them; the scope is disposed last.
                Advertisement.AdRequestProcessed -= onStats;
                Advertisement.SetPreRewardedHook(null);
                Advertisement.SetPostRewardedHook(null);
                Advertisement.SetNoFillRewardedHook(null);
                Advertisement.Initialize(new IAdvertisementProvider[0]);
                scope.Dispose();
            }
        }

        [Fact]
        public void AdmobAskedAgainWhileAnAdIsOnTheWayFailsTheSecondRequestAndStillEndsTheFirst()
        {
            using (new UnityScope())
            {
                // The unit ids are plain labels for this run.
                var admob = new AdmobAdvertisementProviderV2("app", new AdMobSettings { BannerUnitId = "banner", InterstitialUnitId = "interstitial", RewardedUnitIds = new[] { "rewarded" } });
                UnityScope.Await(admob.Initialize());

                // While the first rewarded ad is pending, a second request fails at once with
                // AdNotAvailableException, and the first still completes without error.
                var first = admob.ShowRewarded("chest");
                Assert.IsType<AdNotAvailableException>(UnityScope.ErrorOf(admob.ShowRewarded("chest")));
                UnityScope.Await(first);
                Assert.Null(first.error);

                // The interstitial path repeats the same overlap check.
                first = admob.ShowInterstitial("level");
                Assert.IsType<AdNotAvailableException>(UnityScope.ErrorOf(admob.ShowInterstitial("level")));
                UnityScope.Await(first);
                Assert.Null(first.error);
            }
        }

        /// <summary>
        /// Builds a QuestSettings asset through its serialized fields. A null dynamicName gives a
        /// ConstValue total of total; otherwise the type is DynamicValue with that name, and
        /// m_dynamicName falls back to an empty name when null.
        /// </summary>
        private static QuestSettings Quest(string id, string property, int total, string dynamicName)
        {
            var variable = new QuestVariableSettings();
            UnityScope.SetField(variable, "m_type", dynamicName == null ? QuestVariableType.ConstValue : QuestVariableType.DynamicValue);
            UnityScope.SetField(variable, "m_constValue", total);
            UnityScope.SetField(variable, "m_dynamicName", dynamicName ?? "");
            var quest = ScriptableObject.CreateInstance<QuestSettings>();
            UnityScope.SetField(quest, "m_id", id);
            UnityScope.SetField(quest, "m_property", property);
            UnityScope.SetField(quest, "m_total", variable);
            return quest;
        }

        /// <summary>
        /// Initialize and HideBanner succeed at once; banner, rewarded and interstitial shows all
        /// return m_show's result.
        /// </summary>
        private class FakeProvider : IAdvertisementProvider
        {
            private readonly Func<Future> m_show;

            public FakeProvider(string name, Func<Future> show) { Name = name; m_show = show; }

            public string Name { get; private set; }
            public Future Initialize() { return Future.Value(); }
            public Future ShowBanner(string placement) { return m_show(); }
            public Future HideBanner(BannerHideOptions options) { return Future.Value(); }
            public Future ShowRewarded(string placement) { return m_show(); }
            public Future ShowInterstitial(string placement) { return m_show(); }
        }
    }
}
