/*
 * Runs the game's logic services inside a GameWorld and checks them through their public calls.
 * The areas covered are account currencies and protected storage, level records, config-loaded
 * items and chapters, drops and quests, energy refill, the starter pack, roulette fees, ad rules,
 * the banner, analytics fan-out and tutorial nodes. Each test opens a world in a using block, so
 * its storage and services end with the test. Some tests pass a seeding action that writes raw
 * storage keys, which the services then read back or refuse. RecordingAnalytics at the end turns
 * every analytics report into one string, so fan-out order can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.game;
using Assets.game.commands;
using Assets.game.logic;
using Assets.game.logic.account;
using Assets.game.logic.account.local;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.dropSystem;
using Assets.game.logic.energy;
using Assets.game.logic.quests;
using Assets.game.logic.roulette;
using Assets.game.logic.starterpack;
using Assets.game.logic.tutorial;
using Assets.game.logic.tutorialChapter;
using Assets.game.logic.weekBonus;
using Assets.game.model.ads;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.utils;
using DraneTro.Config;
using DraneTro.DropSystem;
using DraneTro.Quests;
using Klak.Wiring;
using OEPFramework;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection serially, so these never overlap with other tests in the
/// Unity collection.
/// </summary>
[Collection("Unity")]
public class GameLogicTests
{
    [Fact]
    public void Account_currencies_start_from_Account_json_persist_and_refuse_overspending()
    {
        using (var w = new GameWorld())
        {
            var account = w.account;
            // The starting balances and the default knife are what a fresh account reads from its
            // settings. Every later number in this test is traced from them.
            Assert.Equal(100, account.gold);
            Assert.Equal(10, account.tickets);
            Assert.Equal("knife_default", account.activeKnife.value);

            // Worked sums: gold 100 + 50 − 120 = 30 and tickets 10 + 5 − 15 = 0.
            account.AddAward(AwardDef.NewGoldAward(50));
            account.AddAward(AwardDef.NewTicketAward(5));
            account.DecrementGold(120);
            account.TakeTicket(15);
            Assert.Equal(30, account.gold);
            Assert.Equal(0, account.tickets);
            // Overspending by a single unit throws, and the balance check after it shows the
            // failed call took nothing.
            Assert.Throws<InvalidOperationException>(() => account.DecrementGold(31));
            Assert.Throws<InvalidOperationException>(() => account.TakeTicket(1));
            Assert.Equal(30, account.gold);

            // A second account over the same storage reads the protected triple back.
            var again = new LocalAccount(w.config.GetScriptableObject<LocalAccountSettings>(Defines.Config.Account));
            Assert.Equal(30, again.gold);
        }
    }

    [Fact]
    public void Account_restores_a_tampered_protected_value_and_guards_its_lists()
    {
        // The seeding action writes storage before the account reads it. This tests what a partial
        // protected entry does at load.
        using (var w = new GameWorld(world => world.storage.SetInt("p.gold.v", 999999)))
        {
            // p.gold.v alone is there, so the triple is incomplete: the initial gold is used.
            Assert.Equal(100, w.account.gold);
        }
        using (var w = new GameWorld())
        {
            var settings = w.config.GetScriptableObject<LocalAccountSettings>(Defines.Config.Account);
            // Bumping the companion p.gold.s key by one breaks the stored triple. A fresh
            // LocalAccount then falls back to the initial 100.
            w.storage.SetInt("p.gold.s", w.storage.GetInt("p.gold.s") + 1);
            Assert.Equal(100, new LocalAccount(settings).gold);

            // Activating a knife the account does not hold is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => w.account.ActivateKnife("knife_gold"));
            // AddAward has no branch for level awards and throws NotImplementedException for them.
            Assert.Throws<NotImplementedException>(() => w.account.AddAward(AwardDef.NewLevelAward("level_0_1")));
            // A stored flag changed behind the atom's last read is refused on the next write.
            Assert.False((bool)w.account.adsDisabled.value);
            w.storage.SetInt("adsdis", 1);
            Assert.Throws<AtomCorruptedException>(() => w.account.DisableAds());
        }
    }

    [Fact]
    public void Level_data_is_saved_as_stars_and_seconds_and_completes_the_tutorial_chapter()
    {
        using (var w = new GameWorld())
        {
            // The tutorial chapter counts three levels, and none of them are completed on a fresh
            // account.
            var chapter = w.Get<TutorialChapterLogic>();
            Assert.Equal(3, chapter.totalLevels);
            Assert.Equal(0, chapter.completedLevels);

            // Saving three stars for each of the three levels is what marks the chapter completed.
            foreach (var level in new[] { "level_0_0", "level_0_1", "level_0_2" })
                w.account.SaveDataForLevel(level, new LevelData { stars = 3, seconds = 42 });

            // A level record is stored under "lvldt" plus the level name, as stars and seconds
            // joined by a colon: 3 and 42 give "3:42".
            Assert.Equal("3:42", w.storage.GetString("lvldtlevel_0_1"));
            Assert.Equal(42, w.account.GetDataForLevel("level_0_1").seconds);
            Assert.True(chapter.isCompleted);
            // A level that was never saved yields null, not an empty record.
            Assert.Null(w.account.GetDataForLevel("level_1_0"));
        }
    }

    [Fact]
    public void Config_files_give_every_item_type_rarity_and_price_and_the_chapters()
    {
        using (var w = new GameWorld())
        {
            var items = w.Get<Assets.game.logic.itemRepo.ItemRepo>();
            // Knives, characters and boxes together must use every rarity and every price type at
            // least once. This is checked by counting distinct values against the enum sizes.
            var all = items.GetKnives().Concat(items.GetCharacters()).Concat(items.GetBoxes()).ToArray();
            Assert.Equal(Enum.GetValues(typeof(ItemRarity)).Length, all.Select(i => i.rarity).Distinct().Count());
            Assert.Equal(Enum.GetValues(typeof(PriceType)).Length, all.Select(i => i.price.type).Distinct().Count());
            Assert.Equal(300, items.GetKnife("knife_gold").price.amount);
            // An unknown box id throws ArgumentException rather than returning null.
            Assert.Throws<ArgumentException>(() => items.GetBox("box_missing"));

            var chapters = w.Get<Assets.game.logic.levelsRepo.LevelsRepo>().GetChapters();
            // The first chapter is free and the second costs gold. Three stars on the first level
            // of chapter 0 award 30.
            Assert.Equal(PriceType.None, chapters[0].price.type);
            Assert.Equal(30, chapters[0].levels[0].GetAwardForStars(3));
            Assert.Equal(PriceType.Gold, chapters[1].price.type);

            // Unknown keys in config data fail loudly.
            Assert.Throws<ArgumentOutOfRangeException>(() => new PriceDef(RawNodeUtils.FromJSON("{\"type\":\"coins\"}")));
            Assert.Throws<ArgumentOutOfRangeException>(() => new AwardDef(RawNodeUtils.FromJSON("{\"amount\":3}")));
        }
    }

    [Fact]
    public void Granting_gold_counts_for_the_gold_quest_and_drops_come_from_the_drop_system()
    {
        using (var w = new GameWorld())
        {
            // ExecuteImmediate runs the command synchronously. The 40 gold lands on the account
            // (100 + 40 = 140) and counts toward the current gold quest.
            new GrantAwardCommand(AwardDef.NewGoldAward(40)).ExecuteImmediate();
            Assert.Equal(140, w.account.gold);
            Assert.Equal(40, w.Get<Quests>().currentQuestValue);

            var drops = w.Get<IAwardBuilder>();
            // With the starting roulette fee of 100, a roulette drop is gold between 50 and 150.
            var roulette = drops.BuildAward(Defines.Drops.Roulette);
            Assert.Equal(AwardType.Gold, roulette.type);
            Assert.InRange(roulette.amount, 50, 150);
            Assert.InRange(drops.BuildAward(Defines.Drops.WoodenChest).amount, 10, 30);

            // The golden chest drops unowned items only, and nothing once all are owned.
            var dropped = new HashSet<string>();
            // Each golden-chest item is added to the account before the next draw, so a repeat
            // would mean an owned item was dropped. HashSet.Add returns false on a duplicate.
            for (var i = 0; i < 4; i++)
            {
                var item = drops.BuildAward(Defines.Drops.GoldenChest);
                Assert.True(dropped.Add(item.awardKey));
                w.account.AddAward(item);
            }
            // After four draws every candidate is owned, so the fifth draw throws.
            Assert.Throws<NoDropException>(() => drops.BuildAward(Defines.Drops.GoldenChest));
            // The exception message is "No drop: " followed by the requested drop name.
            Assert.Equal("No drop: Unknown", Assert.Throws<NoDropException>(() => drops.BuildAward("Unknown")).Message);
        }
    }

    [Fact]
    public void Energy_is_spent_and_refills_by_the_configured_step_up_to_the_maximum()
    {
        using (var w = new GameWorld())
        {
            var energy = w.Get<EnergyLogic>();
            // Energy starts full at 100, and timeToNext is null while full.
            Assert.Equal(100, energy.energy);
            Assert.Null(energy.timeToNext);
            // TryUseEnergy answers false where UseEnergy throws: 71 is more than the 70 left.
            Assert.True(energy.TryUseEnergy(30));
            Assert.Equal(70, energy.energy);
            Assert.False(energy.TryUseEnergy(71));
            Assert.Throws<InvalidOperationException>(() => energy.UseEnergy(71));
            // A negative amount is rejected outright, not treated as spending.
            Assert.Throws<ArgumentOutOfRangeException>(() => energy.AddEnergy(-1));
        }
        // The timestamp is written in the DateTimeUtils string format that EnergyLogic reads back
        // from "energy.time".
        var elevenMinutesAgo = DateTimeUtils.Stringify(DateTime.Now.AddMinutes(-11));
        using (var w = new GameWorld(world => { world.storage.SetInt("energy.val2", 70); world.storage.SetString("energy.time", elevenMinutesAgo); }))
        {
            var energy = w.Get<EnergyLogic>();
            // Worked example with a 300 s step of one energy: 660 s elapsed give two steps (70 + 2
            // = 72) and leave 60 s into the next, so 240 s remain. The lower bound of 230 allows
            // for time spent in the test.
            Assert.Equal(72, energy.energy);
            Assert.InRange(energy.timeToNext.Value.TotalSeconds, 230, 240);
            // 100 − 72 = 28 missing: one arrives after the current 240 s, and 27 more need a full
            // 300 s each.
            Assert.InRange(energy.timeToMax.Value.TotalSeconds, 27 * 300 + 230, 27 * 300 + 240);
            // With two energy per step the same 11 minutes give 4, and 26 missing take 13 steps.
            var doubled = new EnergyLogic(new EnergyDef(RawNodeUtils.FromJSON("{\"auto_step_sec\":300,\"auto_step_energy\":2,\"max_energy\":100}")));
            // This second EnergyLogic reads the same stored 70 and time. Two steps of 2 give 74.
            Assert.Equal(74, doubled.energy);
            Assert.InRange(doubled.timeToMax.Value.TotalSeconds, 12 * 300 + 230, 12 * 300 + 240);
            // AddMaxEnergy fills straight to the maximum.
            energy.AddMaxEnergy();
            Assert.True(energy.isMaxEnergy);
        }
    }

    [Fact]
    public void Starter_pack_is_active_for_its_window_in_each_cycle()
    {
        using (var w = new GameWorld())
        {
            var pack = w.Get<Starterpack>();
            // A fresh starter pack window is open with about 120 minutes left. The lower bound
            // allows for elapsed test time.
            Assert.True(pack.isCurrentActive);
            Assert.InRange(pack.currentActiveTimeLeft.TotalMinutes, 119.9, 120);
            Assert.Equal(3, pack.currentItem.awards.Length);
            // Hide closes the current window and reports zero time left. Renew opens it again.
            pack.Hide();
            Assert.False(pack.isCurrentActive);
            Assert.Equal(TimeSpan.Zero, pack.currentActiveTimeLeft);
            pack.Renew();
            Assert.True(pack.isCurrentActive);
        }
    }

    [Fact]
    public void Roulette_fees_rise_per_spin_and_gold_sectors_follow_the_fee()
    {
        using (var w = new GameWorld())
        {
            var account = w.account;
            // 100 + 900 = 1000 gold for the spin count below.
            account.AddAward(AwardDef.NewGoldAward(900));
            // 1000 gold pays 100, 200 and 400; 10 tickets pay one spin of 10.
            Assert.Equal(4, (int)account.canSpinCount.value);
            Assert.True(account.CanSpin());

            // Five gold-spin increments and one free one leave the gold fee at 800. The ticket fee
            // stays at 10.
            for (var i = 0; i < 5; i++) account.IncrementSpinGoldFee(SpinType.Gold);
            account.IncrementSpinGoldFee(SpinType.Free);
            Assert.Equal(800, (int)account.spinGoldFee.value);
            Assert.Equal(10, (int)account.spinTicketsFee.value);

            var roulette = w.Get<Roulette>();
            // The gold sector amounts are scaled to the 800 fee, so gold_big falls between 1 and 3
            // times it. The ticket sector keeps its fixed range of 1 to 5.
            roulette.UpdateItemsAmounts(800);
            var gold = roulette.GetCategories().First(c => c.type == "gold");
            var big = roulette.GetItems(gold).First(i => i.name == "gold_big");
            Assert.InRange(big.amount.Get(), 800, 2400);
            var ticket = roulette.GetItems(roulette.GetCategories().First(c => c.type == "ticket")).Single();
            Assert.InRange(ticket.amount.Get(), 1, 5);

            var award = w.Get<IAwardBuilder>().BuildAward(Defines.Drops.Roulette);
            // A roulette drop now ranges from 400 to 1200, half to one and a half times the fee.
            // This matches the 50 to 150 seen earlier at a fee of 100.
            Assert.InRange(award.amount, 400, 1200);
        }
    }

    [Fact]
    public void Quests_progress_complete_and_move_on_with_a_rising_skip_price()
    {
        using (var w = new GameWorld())
        {
            var quests = w.Get<Quests>();
            // The first quest is "1", and moving on before it is unlocked throws.
            Assert.Equal("1", quests.currentQuest.settings.ID);
            Assert.Equal(1, quests.currentQuestNum);
            Assert.Throws<InvalidOperationException>(() => quests.NextQuest());

            // 150 granted gold leaves quest 1 locked; 60 more (210 in total) unlock it.
            new GrantAwardCommand(AwardDef.NewGoldAward(150)).ExecuteImmediate();
            Assert.False(quests.currentQuest.unlocked);
            new GrantAwardCommand(AwardDef.NewGoldAward(60)).ExecuteImmediate();
            Assert.True(quests.currentQuest.unlocked);

            quests.NextQuest();
            Assert.Equal("2", quests.currentQuest.settings.ID);
            // Quest 2 carries an extra award, and IsQuestExtraAward maps knife_quest back to quest
            // "2".
            Assert.True(quests.currentHasExtraAward);
            string questId;
            Assert.True(quests.IsQuestExtraAward(AwardDef.NewKnifeAward("knife_quest"), out questId));
            Assert.Equal("2", questId);

            // Granting 1000 gold unlocks quest 2, since the NextQuest call after it would
            // otherwise throw.
            new GrantAwardCommand(AwardDef.NewGoldAward(1000)).ExecuteImmediate();

            quests.NextQuest();
            // After quest 2 there is no current quest left.
            Assert.Null(quests.currentQuest);
        }
    }

    [Fact]
    public void Ad_rules_from_ads_json_decide_each_placement()
    {
        using (var w = new GameWorld())
        {
            // The engine checks each placement's actions from ads config against variables
            // supplied as callbacks. Changing the dictionary changes the next check without
            // registering again.
            var def = new AdsDef(w.config.GetRawNode(Defines.Config.Ads));
            var vars = new Dictionary<string, int> { { "bought_items", 0 }, { "current_session_seconds", 59 }, { "roulette_gold_fee", 100 } };
            var engine = new AdsEngine();
            // Keys are copied with ToArray. Each lambda captures its own foreach variable, so
            // every callback reads its own entry.
            foreach (var name in vars.Keys.ToArray()) engine.RegisterVariable(name, () => vars[name]);
            engine.RegisterActions("inter", def.gameInterstitial);
            engine.RegisterActions("roulette", def.rouletteRewarded);
            engine.RegisterActions("relive", def.gameReliveRewarded);

            // Relive is allowed at once. The interstitial needs at least 60 session seconds (59
            // fails, 60 passes) and no bought items.
            Assert.True(engine.CheckActions("relive"));
            Assert.False(engine.CheckActions("inter"));
            vars["current_session_seconds"] = 60;
            Assert.True(engine.CheckActions("inter"));
            vars["bought_items"] = 1;
            Assert.False(engine.CheckActions("inter"));
            vars["bought_items"] = 0;

            // After a use the seconds count again from that moment, and the interval holds it off.
            engine.UseActions("inter");
            vars["current_session_seconds"] = 100;
            Assert.False(engine.CheckActions("inter"));
            vars["current_session_seconds"] = 500;
            Assert.False(engine.CheckActions("inter"));
            // The use is persisted under "ads.inter", so the interval survives a restart of the
            // engine.
            Assert.True(w.storage.HasKey("ads.inter"));

            // Roulette ads: gold under the fee but over 30 % of it, fee at most 800.
            w.account.DecrementGold(50);
            Assert.True(engine.CheckActions("roulette"));
            vars["roulette_gold_fee"] = 900;
            // A fee of 900 exceeds the 800 limit, so the roulette ad is refused even with the same
            // gold.
            Assert.False(engine.CheckActions("roulette"));
            // A placement that was never registered throws instead of answering false.
            Assert.Throws<ArgumentOutOfRangeException>(() => engine.CheckActions("banner"));

            // An interval rule with a count of zero holds one use per interval.
            engine.RegisterActions("zero", new AdsItemDef(RawNodeUtils.FromJSON("{\"actions\":[{\"type\":\"interval_minutes\",\"value\":3,\"count_per_interval\":0}]}")));
            engine.UseActions("zero");
            Assert.False(engine.CheckActions("zero"));
        }
    }

    [Fact]
    public void Banner_shows_after_enough_sessions_and_levels_unless_ads_are_disabled()
    {
        var levels = "level_0_0|level_0_1|level_0_2|level_1_0";
        // A fresh world has too few sessions and levels, so the banner stays hidden.
        using (var w = new GameWorld())
            Assert.False(w.Get<Ads>().isBannerVisible);
        // Seeds a session count of 4 and four passed levels, joined by '|' under "lls".
        using (var w = new GameWorld(world => { world.storage.SetInt("stats.sc", 4); world.storage.SetString("lls", levels); }))
        {
            var ads = w.Get<Ads>();
            Assert.True(ads.isBannerVisible);
            ads.CheckBanner();
            // Shown placements are recorded by the world's ad service as "banner " plus the
            // placement name.
            Assert.Contains("banner " + Defines.AdPlacement.Banner, w.ads.shown);
            // Disabling ads hides the banner. The interstitial call run through GameWorld.Done
            // then shows nothing.
            w.account.DisableAds();
            Assert.False(ads.isBannerVisible);
            GameWorld.Done(ads.ShowGameInterstitial());
            Assert.DoesNotContain(w.ads.shown, s => s.StartsWith("interstitial"));
        }
    }

    [Fact]
    public void Analytics_fan_out_reaches_every_reporter_in_order_until_one_throws()
    {
        var lines = new List<string>();
        // Unity log lines are collected to see what the GameAnalytics wrapper writes. The finally
        // block removes the handler so later tests do not feed this list.
        Application.LogCallback onLog = (text, trace, type) => lines.Add(text);
        Application.logMessageReceived += onLog;
        try
        {
            var first = new RecordingAnalytics();
            var last = new RecordingAnalytics();
            // The wrapper sits between two recorders, so both ends of the fan-out can be compared.
            var multi = new MultiAnalytics(new List<IAnalytics> { first, new GameAnalyticsWrapper(), last });
            multi.LevelStart("level_0_0");
            multi.GrabWeekBonus(3);
            multi.SpinRouletteGold(100, 7);
            multi.SpinRouletteTicket(3);
            // Each string is the event name and its arguments joined by spaces, as
            // RecordingAnalytics builds them.
            Assert.Equal(new[] { "level start level_0_0", "GrabWeekBonus day 3", "SpinRoulette gold 100 7", "SpinRoulette ticket 3" }, first.events);
            Assert.Equal(first.events, last.events);
            Assert.Contains("GameAnalytics progression: Start level_0_0", lines);
            Assert.Contains("GameAnalytics design: GrabWeekBonus:day = 3", lines);

            var failing = new RecordingAnalytics { fail = true };
            var broken = new MultiAnalytics(new List<IAnalytics> { first, failing, last });
            // The failing middle reporter throws straight out of MultiAnalytics: the first
            // reporter has OpenStore, and the last never receives it.
            Assert.Throws<InvalidOperationException>(() => broken.OpenStore());
            Assert.Equal("OpenStore", first.events.Last());
            Assert.NotEqual("OpenStore", last.events.Last());
        }
        finally
        {
            Application.logMessageReceived -= onLog;
        }
    }

    [Fact]
    public void Tutorial_node_reports_completion_only_while_enabled()
    {
        using (var w = new GameWorld())
        {
            var go = new GameObject("step");
            // The object is made inactive before the component is added and configured, so
            // enabling it later is the first reporting point.
            go.SetActive(false);
            var node = go.AddComponent<TutorialNode>();
            // JsonUtility sets the private step type and a persistent call on the completed event,
            // in Unity's serialized UnityEvent layout.
            JsonUtility.FromJsonOverwrite("{\"type\":\"" + Defines.Tutorial.ConnectFacebook + "\",\"completed\":{\"m_PersistentCalls\":[{\"m_TargetAssemblyTypeName\":\"UnityEngine.GameObject\",\"m_MethodName\":\"SetActive\"}]}}", node);
            var seen = new List<bool>();
            ((BoolEvent)typeof(TutorialNode).GetField("completed", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(node)).AddListener(seen.Add);

            // Each enable reports false while the step is open, disabling reports nothing, and
            // completing while enabled reports true: false, false, true.
            go.SetActive(true);
            go.SetActive(false);
            go.SetActive(true);
            w.Get<Tutorial>().Get(Defines.Tutorial.ConnectFacebook).Complete();
            Assert.Equal(new[] { false, false, true }, seen);
        }
    }

    /// <summary>Writes each report as one line of its parts.</summary>
    class RecordingAnalytics : BaseAnalytics
    {
        /// <summary>
        /// One entry per report, in arrival order.
        /// </summary>
        public readonly List<string> events = new List<string>();
        /// <summary>
        /// When set, every report throws, for the fan-out stop test.
        /// </summary>
        public bool fail;
        /// <summary>
        /// AnalyticArg parts are unwrapped with GetValue, and other parts are joined as they
        /// format.
        /// </summary>
        void Add(params object[] parts) { if (fail) throw new InvalidOperationException("reporter down"); events.Add(string.Join(" ", parts.Select(p => p is AnalyticArg ? ((AnalyticArg)p).GetValue() : p))); }
        protected override void Report(string evt) { Add(evt); }
        /// <summary>
        /// The spin overrides record the kind ("gold" or "ticket") and the values passed, so both
        /// arrive under one event name.
        /// </summary>
        public override void SpinRouletteGold(int gold, int num = 0) { Add(EVENT_SPINROULETTE, "gold", gold, num); }
        public override void SpinRouletteTicket(int num = 0) { Add(EVENT_SPINROULETTE, "ticket", num); }
        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2) { Add(evt, arg1, arg2); }
        protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3) { Add(evt, arg1, arg2, arg3); }
        protected override void Report(string evt, string p1, string p2) { Add(evt, p1, p2); }
        protected override void Report(string evt, string p1, int p2) { Add(evt, p1, p2); }
        protected override void Report(string evt, string p1, string p2, string p3) { Add(evt, p1, p2, p3); }
        protected override void Report(string evt, string p1, string p2, int p3) { Add(evt, p1, p2, p3); }
        protected override void Report(string evt, string p1, string p2, AnalyticArg arg1) { Add(evt, p1, p2, arg1); }
        protected override void Report(string evt, string p1, string p2, string p3, string p4) { Add(evt, p1, p2, p3, p4); }
        protected override void Report(string evt, string p1, string p2, string p3, int p4) { Add(evt, p1, p2, p3, p4); }
        protected override void Report(string evt, string p1, string p2, string p3, AnalyticArg arg1) { Add(evt, p1, p2, p3, arg1); }
    }
}
