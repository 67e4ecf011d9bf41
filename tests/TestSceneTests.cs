using Valratra.ThirdParties.Ads;
using Xunit;

/// <summary>
/// The three test scenes, each button clicked as a tester would.
/// </summary>
public class TestSceneTests {
    [Fact]
    public void AdsSceneShowsAndHidesTheBannerShowsTheOtherAdsAndSwitchesScenes() => Play.Fresh(() => {
        // Hiding the banner or a test init before the scene's Init leaves the ads working.
        Ads.HideBanner();
        Ads.InitTest("YOUR_ADMOB_APP_ID");
        var play = new Play("TestAds");
        play.Do("wait 0.1");
        Assert.Contains("[Ads] banner shown: ", play.Do("click ShowBanner"));
        Assert.Contains("[Ads] banner hidden: ", play.Do("click HideBanner"));
        Assert.Contains("[Ads] interstitial shown: ", play.Do("click ShowIntersitial"));
        Assert.Contains("[Ads] rewarded video shown: ", play.Do("click ShowRewarded"));
        string output = play.Do("click GoToInAppsScene", "screen");
        Assert.Contains("[Scene] TestInApps", output);
        Assert.Contains("button BuyInApp", output);
        Assert.Contains("button Authenticate", play.Do("click GoToAdsScene", "click GoToGameServicesScene", "screen"));
    });

    [Fact]
    public void GameServicesSceneSignsInAndShowsTheServiceScreens() => Play.Fresh(() => {
        var play = new Play("TestGameServices");
        string output = play.Do("wait 0.1", "click Authenticate", "click ShowLeaderboardUI", "click ShowAchievementsUI", "click SignOut", "click GoToAdsScene", "screen");
        Assert.Contains("[Play Games] leaderboard YOUR_LEADERBOARD_ID: best 0", output);
        Assert.Contains("[Play Games] achievements: none", output);
        Assert.Contains("button ShowBanner", output);
    });

    [Fact]
    public void InAppsSceneAsksTheStoreWhichDeclines() => Play.Fresh(() => {
        var play = new Play("TestInApps");
        Assert.Contains("[Store] purchase of com.valratra.games.zigzag.noads declined", play.Do("wait 0.1", "click BuyInApp"));
    });
}
