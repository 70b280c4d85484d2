/*
 * Tests game command handlers and the offline server client against GameWorld. GameWorld supplies
 * an account, a router that records alerts and navigation, ads and storage. GameWorld.Done waits
 * for a command's future and rethrows its failure, which lets Assert.Throws check failed commands.
 * The server tests run OfflineServer against a FakeApiServer whose answers come from ServerAnswer.
 */
using System;
using System.Linq;
using Assets.game;
using Assets.game.logic.account;
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.quests;
using Assets.game.logic.server;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.scenes.commands;
using D001Tests;
using DraneTro.Async;
using DraneTro.Serialization.Json;
using UnityEngine;
using Xunit;

[Collection("Unity")]
public class GameCommandsTests
{
    static Future<BuyItemCommandResult> Buy(string key, PriceDef price, params AwardDef[] awards)
    {
        // A new handler is made for each purchase so no handler state carries over.
        return new BuyItemCommandHandler().Execute(new BuyItemCommand(key, price, awards));
    }

    [Fact]
    public void Buying_for_gold_or_tickets_checks_the_balance_then_asks_then_takes_the_price()
    {
        using (var w = new GameWorld())
        {
            var knife = AwardDef.NewKnifeAward("knife_gold");
            // Both purchases fail the balance check before anything is shown, as the empty router
            // log proves.
            Assert.Throws<NoEnoughtGoldException>(() => GameWorld.Done(Buy("knife_gold", PriceDef.NewGold(300), knife)));
            Assert.Throws<NoEnoughtTicketException>(() => GameWorld.Done(Buy("knife_ticket", PriceDef.NewTicket(30), knife)));
            Assert.Empty(w.router.log);

            w.account.AddAward(AwardDef.NewGoldAward(300));
            w.router.answer = AlertButton.Negative;
            // Declining the confirmation cancels the purchase, and the 400 gold stays untouched.
            Assert.Throws<OperationCanceledException>(() => GameWorld.Done(Buy("knife_gold", PriceDef.NewGold(300), knife)));
            Assert.Equal(400, w.account.gold);

            w.router.answer = AlertButton.Positive;
            // The purchase goes through the handler's wrapper this time, and the result must match
            // a direct Execute.
            var wrapper = (IHandlerWrapper<BuyItemCommandResult>)new BuyItemCommandHandler().CreateWrapper();
            Assert.Equal(BuyItemCommandResult.Full, GameWorld.Done(wrapper.Handle(new BuyItemCommand("knife_gold", PriceDef.NewGold(300), knife))));
            // 400 − 300 = 100, and the knife is now owned.
            Assert.Equal(100, w.account.gold);
            Assert.True(w.account.HasKnife("knife_gold"));
            Assert.Equal("alert Confirm: Buy for 300 gold?", w.router.log[1]);
            Assert.Equal("grab Great purchase! " + knife, w.router.log.Last());
        }
    }

    [Fact]
    public void Command_handlers_are_found_by_their_attribute()
    {
        var handlers = CommandHandlerUtility.ResolveCommandHandlers().OrderBy(t => t.Name).ToArray();
        // Exactly these two handler types carry CommandHandlerAttribute, and the attribute's
        // commandType ties each handler to its command.
        Assert.Equal(new[] { typeof(BuyItemCommandHandler), typeof(GrabWeekBonusCommandHandler) }, handlers);
        Assert.Equal(typeof(BuyItemCommand), GetCustomAttributesHack<CommandHandlerAttribute>.GetCustomAttributes(handlers[0])[0].commandType);
    }

    [Fact]
    public void Ads_time_bonus_needs_an_ad_until_ready_and_restarts_its_timer_when_taken()
    {
        using (var w = new GameWorld())
        {
            var bonus = w.Get<AdsTimeBonus>();
            Assert.False(bonus.hasBonus.value);
            // Without a ready bonus, grabbing it shows a rewarded ad at the daily bonus placement.
            GameWorld.Done(new GrabAdsTimeBonusAwardCommand().Execute());
            Assert.Contains("rewarded " + Defines.AdPlacement.DailyBonus, w.ads.shown);
            // max(50, fee 100 * 50 %) gold, and the first ad of the day adds a ticket.
            Assert.Equal(150, w.account.gold);
            Assert.Equal(11, w.account.tickets);

            // Once the bonus is ready, grabbing it shows no second rewarded ad. It adds another 50
            // gold (150 → 200), clears the flag and restarts the timer at about 240 minutes.
            bonus.GrantFirst();
            Assert.True(bonus.hasBonus.value);
            GameWorld.Done(new GrabAdsTimeBonusAwardCommand().Execute());
            Assert.Single(w.ads.shown, s => s.StartsWith("rewarded"));
            Assert.Equal(200, w.account.gold);
            Assert.False(bonus.hasBonus.value);
            Assert.InRange(bonus.timeLeft.value.TotalMinutes, 239.9, 240);
        }
    }

    [Fact]
    public void Skipping_a_quest_for_gold_needs_the_gold_and_raises_the_skip_price()
    {
        using (var w = new GameWorld())
        {
            var quests = w.Get<Quests>();
            // 100 gold does not cover the skip price, so nothing is taken and quest "1" stays
            // current.
            GameWorld.Done(new CompleteQuestCommand(w.router).SetTryBuyCompletion(true).Execute());
            Assert.Equal("1", quests.currentQuest.settings.ID);
            Assert.Equal(100, w.account.gold);

            w.account.AddAward(AwardDef.NewGoldAward(100));
            // With 200 gold the skip succeeds and leaves 0 gold, so the price was 200. It then
            // rises to 250, and the router moves to the next quest.
            GameWorld.Done(new CompleteQuestCommand(w.router).SetTryBuyCompletion(true).Execute());
            Assert.Equal("2", quests.currentQuest.settings.ID);
            Assert.Equal(0, w.account.gold);
            Assert.Equal(250, quests.skipQuestGold);
            Assert.Equal("questNext", w.router.log.Last());
        }
    }

    [Fact]
    public void Offline_server_signs_in_uploads_changed_progress_and_downloads_it_back()
    {
        // Setting signedOut makes the fake server answer every method as signed out.
        var signedOut = false;
        using (var api = new FakeApiServer("server-test-key", (method, request) => signedOut ? "{\"error\":\"not_authenticated\"}" : ServerAnswer(method, request)))
        using (var w = new GameWorld())
        {
            var server = new OfflineServer(api.url, "server-test-key", 5);
            // Downloading before any sign-in fails.
            Assert.Throws<ServerException>(() => GameWorld.Done(server.DownloadUserData()));

            GameWorld.Done(server.AuthGooglePlay("google-token"));
            Assert.True(server.isAuthenticated);
            Assert.Equal(7, server.userId);
            Assert.True(server.isUserDataChangedOnServer);

            GameWorld.Done(server.DownloadUserData());
            // The name comes from the "data" JSON text and the tickets from a top-level field of
            // the answer.
            Assert.Equal("Server", w.storage.GetString("uname"));
            Assert.Equal(2, w.storage.GetInt("tickets"));
            Assert.False(server.isUserDataChangedOnServer);

            w.storage.SetString("uname", "Local");
            GameWorld.Done(server.UploadUserData());
            // The upload must carry session "s1" and the downloaded gold value 1 as separate
            // fields. Gold is kept out of the "data" JSON, which holds the locally changed name.
            var upload = JSONObject.Parse(api.requests.Single(r => r.Key == "setUserData").Value);
            Assert.Equal("s1", (string)upload["session"]);
            Assert.Equal(1, (int)upload["gold"]);
            var data = JSONObject.Parse(upload["data"]);
            Assert.Equal("Local", (string)data["uname"]);
            Assert.False(data.HasField("gold"));
            // The hash returned by setUserData is stored under a key that ends with the user id 7.
            Assert.Equal("h1", PlayerPrefs.GetString("Server.userDataHash7", null));
            Assert.False(server.isUserDataChangedOnServer);

            // ServerAnswer gives authGameCenter an empty object, and this sign-in fails.
            Assert.Throws<ServerException>(() => GameWorld.Done(server.AuthGameCenter("gc-token")));

            // A "not_authenticated" answer drops the session.
            signedOut = true;
            Assert.Throws<ServerException>(() => GameWorld.Done(server.DownloadUserData()));
            Assert.False(server.isAuthenticated);
        }
    }

    [Fact]
    public void Offline_server_sign_in_that_gets_no_answer_in_time_fails()
    {
        // The event is never set, so the fake server never answers. The third constructor argument
        // is lowered from 5 to 1, and the sign-in fails with ServerException.
        var never = new System.Threading.ManualResetEventSlim();
        using (var api = new FakeApiServer("server-test-key", (method, request) => { never.Wait(); return ServerAnswer(method, request); }))
        using (var w = new GameWorld())
        {
            var server = new OfflineServer(api.url, "server-test-key", 1);
            Assert.Throws<ServerException>(() => GameWorld.Done(server.AuthGooglePlay("google-token")));
        }
    }

    /// <summary>
    /// Each known method gets the fields the client reads from it. Any other method gets an empty
    /// JSON object.
    /// </summary>
    static string ServerAnswer(string method, string request)
    {
        var response = JSONObject.CreateObject();
        if (method == "authGooglePlay") { response.AddField("session", "s1"); response.AddField("userId", 7); response.AddField("hash", "h0"); }
        if (method == "setUserData") response.AddField("hash", "h1");
        if (method == "getUserData")
        {
            response.AddField("hash", "h0");
            response.AddField("data", "{\"uname\":\"Server\"}");
            response.AddField("best", 5);
            response.AddField("gold", 1);
            response.AddField("tickets", 2);
        }
        return response.Stringify();
    }
}
