/*
 * Drives the Game scene through text commands and checks what it prints and saves, one xUnit fact
 * per feature. Each fact runs its body inside Play.Fresh, then builds a Play, optionally with a
 * scene name and a data argument. It then feeds Do commands such as wait, click, tap, key, dialog
 * and screen. Do returns the printed output, in which screen lines read like "text Name: value",
 * "button Name (disabled)" or "image Name: sprite", while SaveFile gives the saved data as text.
 * Most assertions look for substrings, so a countdown can be checked by its prefix and a saved
 * value by its key-value text.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Valratra.Games.ZigZag;
using Valratra.UI;
using Valratra.Utils;
using Xunit;

/// <summary>
/// One test for each thing the Game scene does, driven by the example's commands (seed 1).
/// </summary>
public class GameTests {
    [Fact]
    public void StartUpShowsTheFirstInterstitialThenOpensTheMenu() => Play.Fresh(() => {
        var play = new Play();
        Assert.DoesNotContain("StartButton", play.Screen());
        // The menu is absent on the first frame and present after 0.1 s of waiting, by which time
        // the interstitial has already been shown.
        string output = play.Do("wait 0.1", "screen");
        Assert.Contains("[Ads] interstitial shown: YOUR_INTERSTITIAL_AD_UNIT_ID", output);
        Assert.Contains("button StartButton", output);
    });

    [Fact]
    public void ARunScoresThePiecesPassedFollowsTapsAndTurnsStarsIntoGems() => Play.Fresh(() => {
        var play = new Play();
        // Five points after 6.5 s of play from the Start click, the score being the pieces passed
        // so far.
        Assert.Contains("text ScoreText: 5", play.Do("wait 1", "click StartButton", "wait 6.5", "screen"));
        // The middle lane is clear for a while; the right one has a star, then an obstacle.
        string output = play.Do("tap right", "wait 2", "screen");
        // Two seconds after the tap the run is over at 7, and the star on the right lane has
        // become the 2 saved gems.
        Assert.Contains("text RunScoreText: 7", output);
        Assert.Contains("\"Gems\":2", play.SaveFile);
    });

    [Fact]
    public void GameOverSavesTheBestSendsItToTheLeaderboardAndUnlocksScoreAchievements() => Play.Fresh(() => {
        var play = new Play();
        // The run ends at an instantiated tower, whose Custom1 trigger the Animator stub prints.
        // The 27 reached becomes the shown best and the saved HighestScore.
        string output = play.Do("wait 1", "click StartButton", "wait 9.8", "tap left", "wait 6", "screen");
        Assert.Contains("[Animator] ObstacleTower(Clone): Custom1", output);
        Assert.Contains("text RunScoreText: 27", output);
        Assert.Contains("text BestScoreText: 27", output);
        Assert.Contains("\"HighestScore\":27", play.SaveFile);
        // Restart comes first, then the two Play Games buttons print the best sent to the
        // leaderboard (27) and the two score achievements it unlocked.
        output = play.Do("click RestartButton", "click LeaderboardButton", "click AchievementsButton");
        Assert.Contains("[Play Games] leaderboard YOUR_LEADERBOARD_ID: best 27", output);
        Assert.Contains("[Play Games] achievements: YOUR_ACHIEVEMENT_ID_1, YOUR_ACHIEVEMENT_ID_2", output);
    });

    [Fact]
    public void ContinueAfterTheRewardedVideoGoesOnFromTheSameScore() => Play.Fresh(() => {
        var play = new Play();
        play.Do("wait 1");
        // Lose returns its own output, so it is joined with Screen to search both. A run lost
        // right after the menu opens shows 0.
        Assert.Contains("text RunScoreText: 0", play.Lose() + play.Screen());
        string output = play.Do("click ContinueButton", "screen");
        Assert.Contains("[Ads] rewarded video shown: YOUR_REWARDED_AD_UNIT_ID", output);
        Assert.Contains("text ScoreText: 0", output);
        // Continuing keeps the 0, and the resumed run still scores: one point after a left tap and
        // 3 s.
        Assert.Contains("text ScoreText: 1", play.Do("tap left", "wait 3", "screen"));
    });

    [Fact]
    public void RestartGoesBackToTheMenuWithTheScoreAtZero() => Play.Fresh(() => {
        var play = new Play();
        play.Do("wait 1");
        play.Lose();
        // Restart leads back to the menu instead of the game over screen, and the next run starts
        // again from 0.
        string output = play.Do("click RestartButton", "screen");
        Assert.Contains("button StartButton", output);
        Assert.DoesNotContain("RestartButton", output);
        Assert.Contains("text ScoreText: 0", play.Do("click StartButton", "screen"));
    });

    [Fact]
    public void RewardButtonGivesGemsForTheVideoAndHides() => Play.Fresh(() => {
        var play = new Play();
        play.Do("wait 1");
        play.Lose();
        // The video pays 50 gems into a save that starts with none, and the button hides after its
        // one use.
        string output = play.Do("click RewardButton", "screen");
        Assert.Contains("[Ads] rewarded video shown", output);
        Assert.DoesNotContain("RewardButton", output);
        Assert.Contains("\"Gems\":50", play.SaveFile);
    });

    [Fact]
    public void ShopBrowsesWithWrapBuysUsesAndUnlocksAllHeroes() => Play.Fresh(() => {
        // 850 gems cover every hero. Wizard at 500 leaves 350, and the two other heroes bought
        // later take the remaining 350, ending at 0.
        var play = new Play("Game", Play.DataWith("\"Gems\":850"));
        Assert.Contains("image CanBuyHint", play.Do("wait 1", "screen"));
        string output = play.Do("click ShopButton", "screen");
        // The shop opens on the hero in use, so its Buy button is disabled.
        Assert.Contains("text HeroNameText: Runner", output);
        Assert.Contains("text BoughtText: IN USE", output);
        Assert.Contains("button BuyButton (disabled)", output);
        // Going left from Runner reaches Wizard. Buying it makes it the hero in use, and the
        // screen line then also carries the text's colour, half-transparent white.
        output = play.Do("click LeftButton", "screen", "click BuyButton", "screen");
        Assert.Contains("text HeroNameText: Wizard", output);
        Assert.Contains("text PriceText: 500", output);
        Assert.Contains("text GemsText: 350", output);
        Assert.Contains("text BoughtText: IN USE RGBA(1.00, 1.00, 1.00, 0.50)", play.Screen());
        output = play.Do("click RightButton", "screen");
        Assert.Contains("text HeroNameText: Runner", output);
        Assert.Contains("text BoughtText: USE", output);
        // Two more right-and-buy steps buy the last two heroes. The save then lists all four as
        // bought, with hero 2 in use.
        output = play.Do("click RightButton", "click BuyButton", "click RightButton", "click BuyButton", "screen");
        Assert.Contains("text GemsText: 0", output);
        Assert.Contains("\"BoughtHeroes\":[true,true,true,true],\"CurrentHero\":2", play.SaveFile);
        output = play.Do("click ShopBackButton", "click AchievementsButton", "screen");
        // Owning every hero unlocks the ALL achievement and removes the can-buy hint, and the
        // Robot hero object is left active.
        Assert.Contains("achievements: YOUR_ACHIEVEMENT_ID_ALL", output);
        Assert.DoesNotContain("CanBuyHint", output);
        Assert.True(Play.Named("Robot").activeSelf);
    });

    [Fact]
    public void SettingsToggleTheSoundAndItsIconOpenTheTermsAndGoBack() => Play.Fresh(() => {
        var play = new Play();
        // Muting is saved as AudioMuted and silences the click at once. Unmuting brings the click
        // back on the same press.
        string output = play.Do("wait 1", "click SettingsButton", "screen");
        Assert.Contains("[Sound] ButtonClick", output);
        Assert.Contains("image SoundIcon: SoundOn", output);
        output = play.Do("click SoundButton", "screen");
        Assert.DoesNotContain("[Sound]", output);
        Assert.Contains("image SoundIcon: SoundOff", output);
        Assert.Contains("\"AudioMuted\":true", play.SaveFile);
        Assert.Contains("[Sound] ButtonClick", play.Do("click SoundButton"));
        Assert.Contains("[Open URL] https://privacy-policy.example/", play.Do("click TermsButton"));
        output = play.Do("click SettingsBackButton", "screen");
        Assert.DoesNotContain("SoundButton", output);
        Assert.Contains("button StartButton", output);
    });

    [Fact]
    public void NoAdsPurchaseIsDeclinedByTheStore() => Play.Fresh(() => {
        var play = new Play();
        Assert.Contains("[Store] purchase of YOUR_NO_ADS_PRODUCT_ID declined", play.Do("wait 1", "click NoAdsButton"));
        play.Lose();
        Assert.Contains("\"NoAdsBought\":false", play.SaveFile);
    });

    [Fact]
    public void LeaderboardAndAchievementsShowTheSignedInPlayersRecords() => Play.Fresh(() => {
        var play = new Play();
        // A fresh player's board shows a best of 0, and no achievements are unlocked.
        string output = play.Do("wait 1", "click LeaderboardButton", "click AchievementsButton");
        Assert.Contains("[Play Games] leaderboard YOUR_LEADERBOARD_ID: best 0", output);
        Assert.Contains("[Play Games] achievements: none", output);
    });

    [Fact]
    public void DailyGemsAreClaimedFreeThenWithTheVideo() {
        Play.Fresh(() => {
            var play = new Play();
            // The first tier is free, with no video. It shows +20 rising and saves it, shows the
            // +50 tier next, and starts a countdown from 23:59:5x, the last digit left open for
            // the seconds the test takes.
            Assert.Contains("text DailyGemsActiveText: +20", play.Do("wait 1", "screen"));
            string output = play.Do("click DailyGemsButton", "screen");
            Assert.DoesNotContain("rewarded video", output);
            Assert.Contains("text DailyGemsAnimText: +20", output);
            Assert.Contains("text DailyGemsInactiveText: +50", output);
            Assert.Contains("text DailyGemsTimeText: 23:59:5", output);
            Assert.Contains("\"Gems\":20", play.SaveFile);
        });
        Play.Fresh(() => {
            // Starting at tier 1 sends the claim through the rewarded video, which pays 50.
            var play = new Play("Game", Play.DataWith("\"DailyGemsCurrentTier\":1"));
            string output = play.Do("wait 1", "click DailyGemsButton", "screen");
            Assert.Contains("[Ads] rewarded video shown", output);
            Assert.Contains("text DailyGemsAnimText: +50", output);
            // The next tier waits two days; its hours are not wrapped at a day.
            Assert.Contains("text DailyGemsTimeText: 47:59:5", output);
            Assert.Contains("\"Gems\":50", play.SaveFile);
        });
    }

    [Fact]
    public void ExitDialogStaysOnNoAndQuitsOnYes() => Play.Fresh(() => {
        var play = new Play();
        play.Do("wait 1");
        Assert.Contains("[Dialog] Are you sure you want to exit the game? [yes] [NO!]", play.Do("key Escape"));
        Assert.Contains("button StartButton", play.Do("dialog no", "screen"));
        Assert.Equal("no dialog open\n", play.Do("dialog yes"));
        play.Do("key Escape", "dialog yes");
        Assert.True(Engine.QuitRequested);
        Assert.Equal("", play.Do("screen"));
    });

    [Fact]
    public void ProgressIsKeptAcrossARestartOfTheProgram() {
        // Both sessions share one temporary directory. The first claims the 20 daily gems, mutes
        // the sound and plays a run scoring 7 whose star gives 2 gems. The second must read back
        // best 7, 20 + 2 = 22 gems, no sound and a running daily countdown.
        string data = Directory.CreateTempSubdirectory().FullName;
        Play.Fresh(directory => {
            var play = new Play("Game", directory);
            play.Do("wait 1", "click DailyGemsButton", "click SettingsButton", "click SoundButton", "click SettingsBackButton");
            play.Do("click StartButton", "wait 6.5", "tap right", "wait 2");
        }, data);
        Play.Fresh(directory => {
            var play = new Play("Game", directory);
            string output = play.Do("wait 1", "click LeaderboardButton", "click ShopButton", "click SettingsButton", "screen");
            Assert.Contains("[Play Games] leaderboard YOUR_LEADERBOARD_ID: best 7", output);
            Assert.Contains("text GemsText: 22", output);
            Assert.DoesNotContain("[Sound]", output);
            Assert.Contains("text DailyGemsTimeText", play.Do("click ShopBackButton", "screen"));
        }, data);
    }

    [Fact]
    public void BestScoreIsRestoredFromTheLeaderboard() => Play.Fresh(() => {
        // The service's part: the player's best from another device is on the board.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(success => { });
        Social.ReportScore(40, "YOUR_LEADERBOARD_ID", success => { });
        var play = new Play();
        play.Do("wait 1");
        Assert.Contains("\"HighestScore\":40", play.SaveFile);
        Assert.Contains("text BestScoreText: 40", play.Lose() + play.Screen());
    });

    [Fact]
    public void UtilitiesTweenPinAndPaintAsTheSceneUsesThem() => Play.Fresh(() => {
        var play = new Play("Game", Play.DataWith("\"Gems\":100"));
        // At 0.1 s the hint's growth and the spinners' turns are still under way. By 0.6 s the
        // hint is at full scale and every spinner rests at a whole turn, so both tweens end
        // between those two times.
        play.Do("wait 0.1");
        Transform hint = Play.Named("CanBuyHint").transform;
        Assert.InRange(hint.localScale.x, 0.01f, 0.99f);
        foreach (TweenerRotation spin in Object.FindObjectsOfType<TweenerRotation>())
            Assert.InRange(spin.transform.localEulerAngles.y, 1f, 359f);
        play.Do("wait 0.5");
        Assert.Equal(1f, hint.localScale.x, 3);
        foreach (TweenerRotation spin in Object.FindObjectsOfType<TweenerRotation>())
            Assert.Equal(0f, spin.transform.localEulerAngles.y % 360f, 2);
        // The daily gems button's hit area draws nothing; its icon is what shows.
        Assert.False(Play.Named("DailyGemsButton").GetComponent<NonDrawingGraphic>().IsDrawn);

        // The gems label rises in anchored y from 0 to 200. It is part way right after the click
        // and settled a second later.
        play.Do("click DailyGemsButton");
        var rise = (RectTransform)Play.Named("DailyGemsAnim").transform;
        Assert.InRange(rise.anchoredPosition.y, 1f, 199f);
        play.Do("wait 1");
        Assert.Equal(200f, rise.anchoredPosition.y, 3);

        // Polling in 0.05 s steps finds the frame on which the game over box turns on. One step
        // later it is part way (y between 1 and 399), and after 0.3 s more it rests at 0.
        Transform box = Play.Named("GameOverBox").transform;
        play.Do("click StartButton", "wait 6.5", "tap right");
        while (!box.gameObject.activeInHierarchy)
            play.Do("wait 0.05");
        play.Do("wait 0.05");
        Assert.InRange(box.localPosition.y, 1f, 399f);
        play.Do("wait 0.3");
        Assert.Equal(0f, box.localPosition.y, 3);
        // The camera rig has moved past z 0.5 while the sky is held at z 0.
        Assert.True(Play.Named("CameraRig").transform.position.z > 0.5f);
        Assert.Equal(0f, Play.Named("Sky").transform.position.z, 3);

        // Trees pick among three materials. The names seen must stay within them and number more
        // than one, so the choice varies from tree to tree.
        var materials = new System.Collections.Generic.HashSet<string>();
        foreach (RandomMaterial tree in Object.FindObjectsOfType<RandomMaterial>())
            materials.Add(tree.GetComponent<Renderer>().material.name);
        Assert.True(materials.IsSubsetOf(new[] { "Green", "DarkGreen", "Autumn" }) && materials.Count > 1);
    });
}
