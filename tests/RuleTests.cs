using System.Collections.Generic;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Valratra.Games.ZigZag;
using Valratra.ThirdParties.Ads;
using Valratra.ThirdParties.InApps;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the game rests on. A test's own call plays a
/// service's part where the stand-in never would: a failed load, a paying store, a forged receipt.
/// </summary>
public class RuleTests {
    [Fact]
    public void AdUnitsAreReadInOrderUpToTheFirstEmptyOneAndAFailedLoadMovesToTheNext() => Play.Fresh(() => {
        var play = new Play("Game", null, "--remote", "banner-0=b0", "--remote", "banner-1=b1",
            "--remote", "interstitial-0=i0", "--remote", "interstitial-2=i2");
        Assert.Contains("[Ads] interstitial shown: i0", play.Do("wait 1"));
        Assert.Equal(new List<string> { "i0" }, Play.Field(ThirdPartyAds.Instance, "_interstitialHashes"));
        string output = play.Lose();
        Assert.Contains("[Ads] banner shown: b0", output);

        // Without rewarded-0 the default unit plays. A failed rewarded load answers the waiting
        // continue with false, so the run does not go on.
        ThirdPartyAds.Instance.OnError("no fill", Ads.AdTypes.VIDEOREWARDED, "");
        output = play.Do("click ContinueButton", "screen");
        Assert.Contains("[Ads] rewarded video shown: YOUR_REWARDED_AD_UNIT_ID", output);
        Assert.Contains("button ContinueButton", output);

        ThirdPartyAds.Instance.OnError("no fill", Ads.AdTypes.BANNER, "");
        Assert.Contains("[Ads] banner shown: b1", play.Do("click RestartButton") + play.Lose());
    });

    [Fact]
    public void InterstitialEveryThirdResetBannerOnlyBetweenRunsAndNoAdsOnceBought() => Play.Fresh(() => {
        var play = new Play();
        play.Do("wait 1");
        for (int reset = 1; reset <= 3; reset++) {
            string run = play.Lose();
            Assert.Contains("[Ads] banner shown", run);
            if (reset > 1)
                Assert.True(run.IndexOf("[Ads] banner hidden") < run.IndexOf("[Ads] banner shown"));
            Assert.Equal(reset == 3, play.Do("click RestartButton").Contains("[Ads] interstitial shown"));
        }
        UnityPurchasing.StorePaysForTests = true;
        Assert.Contains("[Store] purchase of YOUR_NO_ADS_PRODUCT_ID paid", play.Do("click NoAdsButton"));
        Assert.Contains("\"NoAdsBought\":true", play.SaveFile);
        string output = "";
        for (int reset = 1; reset <= 3; reset++)
            output += play.Lose() + play.Do("click RestartButton");
        Assert.DoesNotContain("shown", output);
    });

    [Fact]
    public void ARejectedReceiptOrAnotherProductUnlocksNothing() => Play.Fresh(() => {
        var play = new Play();
        play.Do("wait 1");
        var store = (IStoreListener)Play.Field(InApps.Instance, "inApps");
        store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("YOUR_NO_ADS_PRODUCT_ID"), "forged")));
        ThirdPartyManager.Instance.InApps.OnPurchase("another product", true);
        Assert.False(SaveDataManager.Instance.NoAdsBought);
    });

    [Fact]
    public void TooFewGemsBuyNothingPlayTheErrorSoundAndTurnThePriceRedUntilAnAffordableHero() => Play.Fresh(() => {
        var play = new Play("Game", Play.DataWith("\"Gems\":120"));
        string output = play.Do("wait 1", "click ShopButton", "click LeftButton", "click BuyButton", "screen");
        Assert.Contains("[Sound] Error", output);
        Assert.Contains("text PriceText: 500 RGBA(1.00, 0.00, 0.00, 1.00)", output);
        Assert.Contains("text GemsText: 120", output);
        Assert.Contains("text PriceText: 100\n", play.Do("click RightButton", "click RightButton", "screen"));
        Assert.False(SaveDataManager.Instance.BoughtHeroes[3]);
    });

    [Fact]
    public void DailyGemsTiersLoopOrRepeatTheLast() {
        Play.Fresh(() => {
            var play = new Play("Game", Play.DataWith("\"DailyGemsCurrentTier\":2"));
            Assert.Contains("text DailyGemsInactiveText: +20", play.Do("wait 1", "click DailyGemsButton", "screen"));
        });
        Play.Fresh(() => {
            var play = new Play("Game", Play.DataWith("\"DailyGemsCurrentTier\":2"));
            typeof(DailyGemsController).GetField("_mode", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(Play.Named("DailyGems").GetComponent<DailyGemsController>(), DailyGemsController.EnumMode.REPEAT_LAST);
            Assert.Contains("text DailyGemsInactiveText: +100", play.Do("wait 1", "click DailyGemsButton", "screen"));
        });
    }

    [Fact]
    public void DailyGemsGiveNothingForAFailedVideo() => Play.Fresh(() => {
        var play = new Play("Game", Play.DataWith("\"DailyGemsCurrentTier\":1"));
        play.Do("wait 1");
        ThirdPartyAds.Instance.OnError("no fill", Ads.AdTypes.VIDEOREWARDED, "");
        Assert.Contains("text DailyGemsActiveText: +50", play.Do("click DailyGemsButton", "screen"));
        Assert.Equal(0, SaveDataManager.Instance.Gems);
    });

    [Fact]
    public void DifficultyFollowsTheTableAndTheFirstPiecesStayFreeAfterEachReset() => Play.Fresh(() => {
        var play = new Play();
        play.Do("wait 1");
        var generator = Play.Find<PathGenerator>();
        object placement = Play.Field(generator, "_obstaclePlacement");
        foreach (var (progress, min, max, chance) in new[] { (5, 10, 10, 0.7f), (1234, 3, 5, 0.5f), (1960, 5, 5, 0.1f), (420, 3, 6, 0.2f) }) {
            placement.GetType().GetMethod("Update").Invoke(placement, new object[] { progress });
            Assert.Equal((min, max, chance), ((int)Play.Field(placement, "MinLaneChange"), (int)Play.Field(placement, "MaxLaneChange"), (float)Play.Field(placement, "ObstacleProb")));
        }
        for (int reset = 0; reset < 2; reset++) {
            var pieces = (List<Transform>)Play.Field(generator, "_pathPieces");
            for (int i = 0; i < 10; i++) {
                PathElement[] lanes = pieces[i].GetComponentsInChildren<PathElement>();
                Assert.All(lanes, lane => Assert.False(i == 0 && lane.HasObstacle || i < 2 && lane.HasStar));
                Assert.False(lanes[1].HasObstacle);
            }
            play.Lose();
            play.Do("click RestartButton");
        }
    });

    [Fact]
    public void TapsStopAtTheEdgesAndAResetBringsTheRunnerBackToTheMiddle() => Play.Fresh(() => {
        var play = new Play();
        Transform runner = Play.Named("Player").transform;
        play.Do("wait 1", "tap left", "click StartButton", "tap left", "tap left");
        Assert.Equal(-1f, runner.position.z);
        play.Do("tap right", "tap right", "tap right");
        Assert.Equal(1f, runner.position.z);
        play.Do("wait 10", "click RestartButton");
        Assert.Equal(0f, runner.position.z);
    });

    [Fact]
    public void LeaderboardAndAchievementsSignInFirstWhenSignedOut() => Play.Fresh(() => {
        var play = new Play();
        play.Do("wait 1");
        PlayGamesPlatform.Instance.SignOut();
        Assert.DoesNotContain("[Play Games]", play.Do("click LeaderboardButton"));
        Assert.Contains("[Play Games] leaderboard", play.Do("click LeaderboardButton"));
        PlayGamesPlatform.Instance.SignOut();
        Assert.DoesNotContain("[Play Games]", play.Do("click AchievementsButton"));
        Assert.Contains("[Play Games] achievements", play.Do("click AchievementsButton"));
    });

    [Fact]
    public void ReopeningAPanelDoesNotMakeOneClickActTwice() => Play.Fresh(() => {
        var play = new Play();
        play.Do("wait 1", "click ShopButton", "click ShopBackButton");
        string output = play.Do("click ShopButton", "click RightButton", "screen");
        Assert.Equal(3, output.Split("[Sound] ButtonClick").Length);
        Assert.Contains("text HeroNameText: Ninja", output);
        play.Do("click ShopBackButton", "click SettingsButton", "click SettingsBackButton", "click SettingsButton");
        Assert.Contains("image SoundIcon: SoundOff", play.Do("click SoundButton", "screen"));
    });
}
