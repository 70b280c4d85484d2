/*
 * Drives the store and dialog screens end to end. Each test boots the app with AppBoot and opens a
 * screen through the router, a command or a tap. It then advances frames with Run or RunUntil and
 * checks the text dump from Show, the current scene name and account state. A purchase here ends
 * with PaymentDeclined unless SucceedNextPurchaseForTest names that product id first, so paid
 * flows are tried both ways. GrabAll closes any award screens before balances are read.
 */
using System;
using Assets.game;
using Assets.game.app;
using Assets.game.commands;
using Assets.game.logic.account;
using Assets.game.logic.energy;
using Assets.game.logic.facebook;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.rateUs;
using Assets.game.logic.tutorial;
using Assets.game.logic.weekBonus;
using Assets.game.model.levels;
using Assets.game.model.shared.award;
using Assets.game.scenes.commands;
using Assets.game.views.store.items;
using Assets.utils;
using D001Tests;
using DraneTro.Storage;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The store and dialog screens, each opened the way the game opens it (a router call or a tap)
/// from the booted app, and worked through their buttons.
/// </summary>
[Collection("Unity")]
public class StoreScreensTests
{
    static IAccount Account(AppBoot app) { return app.Get<IAccount>(); }

    /// <summary>Taps the award screen's Grab until no award screen is left.</summary>
    static void GrabAll(AppBoot app)
    {
        // Capped at five taps, so an award screen that never closes fails the Assert instead of
        // looping forever.
        for (var i = 0; i < 5 && app.sceneName == "StoreGrabScene"; i++) app.Tap("Grab");
        Assert.NotEqual("StoreGrabScene", app.sceneName);
    }

    [Fact]
    public void Store_lists_its_cards_and_sells_ticket_packs_only_when_paid()
    {
        using (var app = new AppBoot())
        {
            GameWorld.Done(app.router.OpenStore());
            app.Run(0.5f);
            var store = app.Show();
            foreach (var card in new[] { "BuyTicketsA", "BuyTicketsB", "BuyTicketsC", "BuyTicketsD", "OpenBonus" })
                Assert.Contains("button " + card, store);
            // x150 is the ticket amount shown on a card; the paid pack below adds 150 (10 to 160).
            Assert.Contains("\"x150\"", store);

            // One no-ads item is shown before purchase; after a paid pack disables ads, it is
            // gone.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<StoreNoAdsItemView>());
            app.Tap("BuyTicketsB");
            // The declined purchase leaves tickets at 10 and ads enabled.
            Assert.Contains("\"PurchaseFailed: PaymentDeclined\"", app.Show());
            app.Tap("Close");
            Assert.Equal(10, Account(app).tickets);
            Assert.False((bool)Account(app).adsDisabled.value);

            // Only the next purchase of ticket_pack_2, the product behind BuyTicketsB, succeeds.
            StandInPurchasing.SucceedNextPurchaseForTest("ticket_pack_2");
            app.Tap("BuyTicketsB");
            Assert.Contains("Great purchase!", app.Show());
            GrabAll(app);
            // 10 + 150 = 160, and the pack also disables ads.
            Assert.Equal(160, Account(app).tickets);
            Assert.True((bool)Account(app).adsDisabled.value);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<StoreNoAdsItemView>());
        }
    }

    [Fact]
    public void Energy_bought_for_gold_after_confirming_the_price()
    {
        using (var app = new AppBoot())
        {
            var energy = app.Get<EnergyLogic>();
            // Spends all current energy so the no-energy screen has something to refill.
            energy.UseEnergy(energy.energy);
            Account(app).AddAward(AwardDef.NewGoldAward(500));
            app.router.OpenNoEnergy();
            app.Run(0.5f);

            app.Tap("BuyGold");
            Assert.Contains("Buy for 500 gold?", app.Show());
            // Confirming pays 500 and refills energy to 100. Gold ends at 100, so 100 was the
            // balance before the 500 granted here.
            app.Tap("Positive");
            Assert.Equal(100, Account(app).gold);
            Assert.Equal(100, energy.energy);
            Assert.NotEqual("NoEnergyScene", app.sceneName);
        }
    }

    [Fact]
    public void Award_screen_equips_the_item_on_select_and_closes_once_grabbed()
    {
        using (var app = new AppBoot())
        {
            var knife = AwardDef.NewKnifeAward("knife_gold");
            new GrantAwardCommand(knife).ExecuteImmediate();
            var closed = app.router.OpenGrab("Your award", knife);
            app.Run(0.5f);
            Assert.Contains("\"Your award\"", app.Show());

            app.Tap("Select");
            // Select equips the knife at once, but the screen stays open until Grab completes the
            // returned future.
            Assert.Equal("knife_gold", (string)Account(app).activeKnife.value);
            Assert.False(closed.isDone);
            app.Tap("Grab");
            Assert.True(closed.isDone);
            Assert.NotEqual("StoreGrabScene", app.sceneName);
        }
    }

    [Fact]
    public void Store_bonus_card_shows_an_ad_then_hands_out_the_gold()
    {
        using (var app = new AppBoot())
        {
            GameWorld.Done(app.router.OpenStore());
            app.Run(0.5f);
            app.Tap("OpenBonus");
            // The bonus card plays an ad first, so the award screen shows only after frames run.
            app.RunUntil(() => app.sceneName == "StoreGrabScene");
            GrabAll(app);
            // The account ends with 150 gold and 11 tickets.
            Assert.Equal(150, Account(app).gold);
            Assert.Equal(11, Account(app).tickets);
        }
    }

    [Fact]
    public void Week_bonus_opens_on_the_main_menu_when_due_and_grants_the_day_once()
    {
        // Runs before boot: day counter 2 and a next-bonus time one minute in the past make the
        // bonus due at start.
        Action seed = () =>
        {
            var local = new PlayerPrefsStorage();
            local.SetInt("dailyBonusCurrentDay", 2);
            local.SetString("dailyBonusNextBonusTime", DateTimeUtils.Stringify(DateTime.Now.AddMinutes(-1)));
        };
        using (var app = new AppBoot(seed: seed))
        {
            app.RunUntil(() => app.sceneName == "WeekBonusScene");
            Assert.Contains("\"Day 7\"", app.Show());

            app.Tap("Grab");
            Assert.Contains("\"Daily bonus\"", app.Show());
            GrabAll(app);
            var bonus = app.Get<WeekBonus>();
            Assert.Equal(200, Account(app).gold);
            Assert.Equal(3, (int)bonus.currentDay.value);
            Assert.False(bonus.canGetNextBonus.value);
            // The next bonus is about 24 hours out; the range allows for time spent during the
            // test.
            Assert.InRange(bonus.timeToNextBonus.value.Value.TotalHours, 23.9, 24);
            Assert.Throws<IndexOutOfRangeException>(() => bonus.GetAwardByDay(8));
            Assert.NotEqual("WeekBonusScene", app.sceneName);

            // Running the grab command again before the next bonus is due fails with
            // InvalidOperationException, and gold stays 200.
            Assert.IsType<InvalidOperationException>(UnityScope.ErrorOf(new GrabWeekBonusCommandHandler().Execute(new GrabWeekBonusCommand())));
            Assert.Equal(200, Account(app).gold);
        }
    }

    [Fact]
    public void Starter_pack_from_the_store_grants_its_three_items_when_paid()
    {
        using (var app = new AppBoot())
        {
            GameWorld.Done(app.router.OpenStore());
            app.Run(0.5f);
            app.Tap("BuyStarterpack");
            Assert.Equal("StarterpackScene", app.sceneName);

            app.Tap("Buy");
            // The declined starter pack grants nothing.
            Assert.Contains("\"PurchaseFailed: PaymentDeclined\"", app.Show());
            app.Tap("Close");
            Assert.False(Account(app).HasCharacter("character_pirate"));

            StandInPurchasing.SucceedNextPurchaseForTest("starterpack");
            // The pack screen is reopened from the store for the paid attempt.
            app.Tap("BuyStarterpack");
            app.Tap("Buy");
            GrabAll(app);
            // The paid pack grants character, knife and box, disables ads and removes its card
            // from the store.
            Assert.True(Account(app).HasCharacter("character_pirate") && Account(app).HasKnife("knife_pirate") && Account(app).HasBox("box_pirate"));
            Assert.True((bool)Account(app).adsDisabled.value);
            Assert.DoesNotContain("BuyStarterpack", app.Show());
        }
    }

    [Fact]
    public void No_energy_screen_adds_ten_energy_for_an_ad()
    {
        using (var app = new AppBoot())
        {
            var energy = app.Get<EnergyLogic>();
            energy.UseEnergy(energy.energy);
            app.router.OpenNoEnergy();
            app.Run(0.5f);
            // The +10 label matches the 10 energy the ad adds, starting from zero.
            Assert.Contains("\"+10\"", app.Show());

            app.Tap("BuyAd");
            app.RunUntil(() => app.sceneName != "NoEnergyScene");
            Assert.Equal(10, energy.energy);
        }
    }

    [Fact]
    public void Settings_mute_music_and_effects_and_restore_purchases()
    {
        using (var app = new AppBoot())
        {
            app.router.OpenSettings();
            app.Run(0.5f);
            Assert.Contains("\"v.1.0 (1.0/0)\"", app.Show());
            // Settings opened this way shows nothing labelled home, in any letter case.
            Assert.DoesNotContain("home", app.Show(), StringComparison.OrdinalIgnoreCase);

            app.Tap("Sound");
            app.Tap("Effects");
            // Each toggle flips its label to Off; the language stays English.
            Assert.Contains("button Sound \"Off\"", app.Show());
            Assert.Contains("button Effects \"Off\"", app.Show());
            Assert.Contains("button Language \"English\"", app.Show());

            app.Tap("Restore");
            // Restore reports zero purchases, and confirming the dialog stays on Settings.
            Assert.Contains("\"Purchases restored: 0\"", app.Show());
            app.Tap("Positive");
            Assert.Equal("SettingsScene", app.sceneName);
        }
    }

    [Fact]
    public void Unlocked_quest_closed_from_settings_shows_completion_award_and_next_quest()
    {
        using (var app = new AppBoot())
        {
            // Granting 200 gold meets the "Collect 200 gold" quest before settings opens.
            new GrantAwardCommand(AwardDef.NewGoldAward(200)).ExecuteImmediate();
            app.router.OpenSettings();
            app.Run(0.5f);
            Assert.Contains("\"Collect 200 gold\"", app.Show());

            // Skipping an unlocked quest goes to the completion scene, then to the award screen.
            app.Tap("SkipQuest");
            Assert.Equal("QuestCompletedScene", app.sceneName);
            app.RunUntil(() => app.sceneName == "StoreGrabScene");
            Assert.Contains("\"Quest completed!\"", app.Show());
            GrabAll(app);
            Assert.Equal(400, Account(app).gold);
            // After the award, the next quest screen shows and later returns to Settings.
            Assert.Equal("QuestNextScene", app.sceneName);
            app.RunUntil(() => app.sceneName == "SettingsScene");
        }
    }

    [Fact]
    public void Five_stars_end_the_rate_us_prompt()
    {
        using (var app = new AppBoot())
        {
            var shown = new ShowRateUsCommand(app.router).Execute();
            app.Run(0.5f);
            // RateUs is disabled until a star is picked.
            Assert.Contains("button RateUs (off)", app.Show());

            app.Tap("Star5");
            app.Tap("RateUs");
            Assert.True(shown.isDone);
            // Rating with five stars stores -1 under ru.cc.
            Assert.Equal(-1, app.Get<IStorage>().GetInt("ru.cc", 0));
        }
    }

    [Fact]
    public void Facebook_promo_goes_back_to_connect_when_the_login_is_cancelled_and_closing_it_grants_the_awards()
    {
        using (var app = new AppBoot())
        {
            app.router.OpenFacebookPromo();
            app.Run(0.5f);
            app.Tap("Connect");
            // The cancelled login leaves NotConnected, shows Connect again and leaves the tutorial
            // step incomplete.
            app.Run(1.5f);
            Assert.Equal(FacebookLogic.State.NotConnected, app.Get<FacebookLogic>().ConnectState);
            Assert.Contains("button Connect", app.Show());
            Assert.False(app.Get<Tutorial>().Get(Defines.Tutorial.ConnectFacebook).completed);

            // Closing the promo still grants its awards (30 tickets, knife_facebook) and completes
            // the tutorial step.
            app.Tap("Close");
            Assert.Contains("\"Your award\"", app.Show());
            GrabAll(app);
            Assert.NotEqual("FacebookPromoScene", app.sceneName);
            Assert.Equal(30, Account(app).tickets);
            Assert.True(Account(app).HasKnife("knife_facebook"));
            Assert.True(app.Get<Tutorial>().Get(Defines.Tutorial.ConnectFacebook).completed);
        }
    }

    [Fact]
    public void Award_screen_layout_follows_the_award_and_the_overlay_flag()
    {
        using (var app = new AppBoot())
        {
            // Each case is award, overlay flag and expected layout prefix. Gold gives StoreGrab,
            // tickets or a knife with the flag give StoreGrabEpic, and the knife without it gives
            // QuestGrab.
            var cases = new[]
            {
                Tuple.Create(AwardDef.NewGoldAward(5), true, "[StoreGrab("),
                Tuple.Create(AwardDef.NewTicketAward(5), true, "[StoreGrabEpic("),
                Tuple.Create(AwardDef.NewKnifeAward("knife_real"), true, "[StoreGrabEpic("),
                Tuple.Create(AwardDef.NewKnifeAward("knife_real"), false, "[QuestGrab("),
            };
            foreach (var c in cases)
            {
                var closed = app.router.OpenGrab("Award", c.Item1, c.Item2);
                app.Run(0.5f);
                Assert.Contains(c.Item3, app.Show());
                // One Grab closes each screen before the next case opens its own.
                app.Tap("Grab");
                Assert.True(closed.isDone);
            }
        }
    }

    [Fact]
    public void Rate_us_ignores_back_until_answered_and_an_unpaid_starter_pack_closes_granting_nothing()
    {
        using (var app = new AppBoot())
        {
            var rateUs = app.Get<RateUs>();
            // Five completed levels make the prompt due.
            for (var level = 0; level < 5; level++) rateUs.OnNewLevelComplete();
            Assert.True(rateUs.shouldShowRateUs);
            var shown = new ShowRateUsCommand(app.router).Execute();
            app.Run(0.5f);
            // Back is ignored while the prompt is unanswered.
            GameLoop.Back();
            app.Run(0.5f);
            Assert.Equal("RateUsScene", app.sceneName);
            // Cancel counts as an answer, so the prompt is no longer due.
            app.Tap("Cancel");
            Assert.True(shown.isDone);
            Assert.NotEqual("RateUsScene", app.sceneName);
            Assert.False(rateUs.shouldShowRateUs);

            GameWorld.Done(app.router.OpenStarterpack());
            app.RunUntil(() => app.sceneName == "StarterpackScene");
            // Buy without a successful purchase closes the screen and grants no knife.
            app.Tap("Buy");
            Assert.NotEqual("StarterpackScene", app.sceneName);
            Assert.False(Account(app).HasKnife("knife_pirate"));
        }
    }

    [Fact]
    public void Level_info_shows_the_locked_star_rewards_and_plays_only_while_focused()
    {
        using (var app = new AppBoot())
        {
            var level = app.Get<LevelsRepo>().GetChapters()[0].levels[1];
            Account(app).SaveDataForLevel(level.key, new LevelData { stars = 2, seconds = 50 });
            app.appRouter.OpenLevelInfo(new LevelInfoBundle { levelNum = 2, levelDef = level });
            app.Run(0.5f);
            // With 2 stars saved, +30 is shown and +20 is not.
            Assert.Contains("\"+30\"", app.Show());
            Assert.DoesNotContain("\"+20\"", app.Show());

            app.router.OpenNoEnergy();
            app.Run(0.5f);
            // With NoEnergy on top, Start does not leave that scene; once it is closed, Start
            // leaves level info.
            app.Tap("Start");
            Assert.Equal("NoEnergyScene", app.sceneName);
            app.Tap("Close");
            app.Tap("Start");
            app.RunUntil(() => app.sceneName != "LevelInfoScene");
        }
    }

    [Fact]
    public void Pvp_modes_unlock_by_progress_and_race_hands_over_to_the_pvp_game()
    {
        using (var app = new AppBoot())
        {
            GameWorld.Done(app.router.OpenPvpChooseMode());
            app.RunUntil(() => app.sceneName == "PvpChooseModeScene");
            app.Run(0.5f);
            var modes = app.Show();
            // All three mode progress labels start at zero.
            Assert.Contains("\"Levels 0/3\"", modes);
            Assert.Contains("\"Sets 0/3\"", modes);
            Assert.Contains("\"Sets 0/20\"", modes);
            app.Tap("Race");
            // Race while locked sends the player back to the main scroll.
            app.RunUntil(() => app.appRouter.currentSceneIsMainScroll);

            // Three stars on every first-chapter level unlocks Race, which then opens
            // PvpGameScene.
            foreach (var level in app.Get<LevelsRepo>().GetChapters()[0].levels)
                Account(app).SaveDataForLevel(level.key, new LevelData { stars = 3, seconds = 30 });
            GameWorld.Done(app.router.OpenPvpChooseMode());
            app.RunUntil(() => app.sceneName == "PvpChooseModeScene");
            app.Run(0.5f);
            app.Tap("Race");
            app.RunUntil(() => app.sceneName == "PvpGameScene");
        }
    }
}
