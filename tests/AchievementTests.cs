/*
 * Tests for AchievementManager over three settings assets and an encrypted JSON file. Bronze needs
 * 3 steps, names silver as its next achievement and reveals secret. Silver needs 5 steps and is
 * hidden, and secret needs 1 and is hidden. Every test builds its managers through Manager(),
 * which hooks the increment event before Initialize and shares one storage file. Through these,
 * the tests check reveal, unlock, value carried to the next achievement, persistence across
 * managers, reset by tag, and the handling of bad input.
 */
using DraneTro.Security.Crypt;
using System;
using System.Collections.Generic;
using System.IO;
using DraneTro.Achievements;
using DraneTro.Storage;
using DraneTro.Storage.Json;
using UnityEngine;
using Xunit;

namespace D001Tests
{
    [Collection("Unity")]
    public class AchievementTests : IDisposable
    {
        private readonly UnityScope m_scope = new UnityScope();
        private readonly IStorage m_storage;
        private readonly AchievementsSettings m_settings;
        private readonly List<string> m_incremented = new List<string>();

        public AchievementTests()
        {
            // Every manager in a test reads and writes this one file, so a second Manager() call
            // sees what the first one saved.
            m_storage = new JsonFileStorage(Path.Combine(m_scope.dir, "ach.dat"), new XorCrypt("test-key"));

            var bronze = Achievement("bronze", 3, false, "game");
            var silver = Achievement("silver", 5, true, "game");
            var secret = Achievement("secret", 1, true);
            // These fields are private on the settings assets, so the tests set them by
            // reflection.
            UnityScope.SetField(bronze, "m_next", silver);
            UnityScope.SetField(bronze, "m_revealed", new[] { secret });

            m_settings = ScriptableObject.CreateInstance<AchievementsSettings>();
            UnityScope.SetField(m_settings, "m_achievements", new[] { bronze, silver, secret });
        }

        public void Dispose()
        {
            m_scope.Dispose();
        }

        private static AchievementSettings Achievement(string id, int steps, bool hidden, params string[] tags)
        {
            var settings = ScriptableObject.CreateInstance<AchievementSettings>();
            UnityScope.SetField(settings, "m_id", id);
            // Secret counts a different property, so IncrementProperty("flips") never raises its
            // value, as the check that it stays 0 shows.
            UnityScope.SetField(settings, "m_property", id == "secret" ? "secret" : "flips");
            UnityScope.SetField(settings, "m_steps", steps);
            UnityScope.SetField(settings, "m_hidden", hidden);
            UnityScope.SetField(settings, "m_tags", tags);
            return settings;
        }

        private AchievementManager Manager()
        {
            var manager = new AchievementManager();
            // Each event is logged as "id=value", which gives the exact order that the assertion
            // at the end of the first test compares against.
            manager.achievementIncremented += a => m_incremented.Add(a.settings.id + "=" + a.value);
            var init = manager.Initialize(m_settings, m_storage);
            // Initialize returns a future; with this storage it must already be done and not
            // failed when it returns.
            Assert.True(init.isDone && !init.isFailed);
            return manager;
        }

        [Fact]
        public void IncrementRevealsUnlocksAndCarriesValueToNext()
        {
            var manager = Manager();
            var bronze = manager.GetAchievement("bronze");
            var silver = manager.GetAchievement("silver");
            var secret = manager.GetAchievement("secret");

            // Two flips leave bronze at 2 of 3: it counts as revealed, while the hidden silver
            // stays unrevealed at 0.
            manager.IncrementProperty("flips", 2);
            Assert.True(bronze.revealed);
            Assert.False(silver.revealed);
            Assert.Equal(0, silver.value);

            // The third flip reaches bronze's 3 steps, so it unlocks. Silver is revealed and
            // starts from bronze's 3. Secret is revealed through bronze's list but keeps its own
            // value of 0.
            manager.IncrementProperty("flips", 1);
            Assert.True(bronze.unlocked);
            Assert.True(silver.revealed);
            Assert.Equal(3, silver.value);
            Assert.True(secret.revealed);
            Assert.Equal(0, secret.value);

            // Four more flips leave the unlocked bronze at 3 and would take silver from 3 to 7; it
            // stops at its 5 steps and reports silver=5.
            manager.IncrementProperty("flips", 4);
            Assert.Equal(3, bronze.value);
            Assert.True(silver.unlocked);
            Assert.Equal(new[] { "bronze=2", "bronze=3", "silver=3", "silver=5" }, m_incremented);
        }

        [Fact]
        public void ProgressIsKeptInStorageAndResetByTag()
        {
            var manager = Manager();
            // A single increment of 4 fills bronze to 3, and silver receives only those 3. The
            // second manager reads back exactly that from the file.
            manager.IncrementProperty("flips", 4);

            manager = Manager();
            Assert.True(manager.GetAchievement("bronze").unlocked);
            Assert.Equal(3, manager.GetAchievement("silver").value);

            // Both achievements carry the "game" tag, yet after the reset bronze is still unlocked
            // while silver's value returns to 0.
            manager.ResetAchievements("game");
            Assert.True(manager.GetAchievement("bronze").unlocked);
            Assert.Equal(0, manager.GetAchievement("silver").value);
        }

        [Fact]
        public void BadInputFailsTheFutureOrGivesNull()
        {
            var manager = Manager();
            // Lookup by id is case-sensitive: "Bronze" gives null rather than bronze.
            Assert.Null(manager.GetAchievement("Bronze"));

            var init = new AchievementManager().Initialize(null, m_storage);
            // Null settings do not throw from Initialize; the returned future fails with
            // ArgumentNullException instead.
            Assert.IsType<ArgumentNullException>(UnityScope.ErrorOf(init));
        }
    }
}
