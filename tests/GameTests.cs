using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Parse;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scripts share static state, so the tests run one at a time and each sets what it relies on.
public class GameTests
{
    /// <summary>
    /// The input answers each dialog or video in call order, one line each; Console stays
    /// redirected afterwards until the next Run.
    /// </summary>
    static string Run(string input, Action act)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(input));
        act();
        return output.ToString();
    }

    /// <summary>
    /// Splitting "a b a" on "a" gives three parts, so the count is 2.
    /// </summary>
    static int Count(string output, string text) => output.Split(text).Length - 1;

    static void Frames(int count)
    {
        for (var i = 0; i < count; i++) Engine.Frame(0.25f);
    }

    /// <summary>
    /// The top-level code in Program does not run under the test runner, so the scene builder is
    /// hooked up here.
    /// </summary>
    static GameTests() => Engine.SceneLoaded = Scenes.Build;

    // The title scene, built as the start builds it.
    static TitleManager Title()
    {
        Application.LoadLevel("Title");
        return Scenes.title;
    }

    // A new ad manager, started with these Parse server parameters (null: the server can't be reached).
    static string StartAds(Dictionary<string, object> config)
    {
        ParseConfig.ServerParameters = config;
        // Destroying the old manager makes Ads.Instance create a new one that fetches the config
        // again, and the single frame runs its Start along with any continuations it queues.
        UnityEngine.Object.Destroy(Ads.Instance.gameObject);
        return Run("", () => { _ = Ads.Instance; Frames(1); });
    }

    [Fact]
    public void AnyKeyClicksThenLoadsShopHalfASecondLaterAndEscapeQuits()
    {
        Application.LoadLevel("Splash");
        var output = Run("", () =>
        {
            // These two frames cover only a quarter second after the first press, so the level is
            // still Splash, and the second Space gives no second click.
            Engine.Frame(0.25f, KeyCode.Space);
            Engine.Frame(0.25f, KeyCode.Space);
        });
        Assert.Equal(1, Count(output, "Sound: click"));
        Assert.Equal("Splash", Application.loadedLevelName);
        // This third frame reaches the half second, so Shop loads, and the Escape pressed in it
        // quits.
        output = Run("", () => Engine.Frame(0.25f, KeyCode.Escape));
        Assert.Equal("Shop", Application.loadedLevelName);
        Assert.Contains("Application quit", output);
    }

    [Fact]
    public void TitleShowsTheSavedCharacterOnly()
    {
        // Index 2 picks the third character, "Robot", so only that one should be active.
        PlayerPrefs.SetInt("SelectPlayer", 2);
        var title = Title();
        Frames(1);
        Assert.Equal(new[] { false, false, true }, title.PlayerSelected.Select(character => character.activeSelf));
    }

    [Fact]
    public void ShopAndPlayButtonsLoadTheirScenes()
    {
        Title().btnShop();
        Assert.Equal("Shop", Application.loadedLevelName);
        Title().btnPlay();
        Assert.Equal("GamePlay", Application.loadedLevelName);
    }

    [Fact]
    public void RateMePaysOnRateMarksRatedOnRateOrDeclineAndThenOffersTheVideo()
    {
        StartAds(null);
        Advertisement.adsAvailable = true;
        GameData.SaveCoin(1200);
        UniRate.Instance.ratedThisVersion = false;
        var title = Title();
        // REMIND leaves the app unrated and DECLINED marks it rated; neither pays coins.
        var output = Run("REMIND\nDECLINED\n", () => { title.btnRateMe(); title.btnRateMe(); });
        Assert.Equal(2, Count(output, "Pop-up"));
        Assert.True(UniRate.Instance.ratedThisVersion);
        Assert.Equal(1200, GameData.LoadCoin());
        UniRate.Instance.ratedThisVersion = false;
        // RATED pays 5000 (1200 + 5000 = 6200) and marks the app rated, so the second press skips
        // the pop-up and offers the video, which is answered Skipped and pays nothing.
        output = Run("RATED\nSkipped\n", () => { title.btnRateMe(); title.btnRateMe(); });
        Assert.Equal(1, Count(output, "Pop-up"));
        Assert.Contains("Congratulation you Get 5000 coins", output);
        Assert.Contains("rewarded video", output);
        Assert.Equal(6200, GameData.LoadCoin());
    }

    [Fact]
    public void ReviewRewardFollowsTheParseConfigAndStaysOnWhenTheFetchFails()
    {
        Advertisement.adsAvailable = true;
        UniRate.Instance.ratedThisVersion = false;
        // With the reward review turned off, the button goes straight to the video; once the fetch
        // fails, the pop-up comes back.
        StartAds(new Dictionary<string, object> { ["EnableRewardReview"] = false });
        var output = Run("Skipped\n", Title().btnRateMe);
        Assert.Contains("rewarded video", output);
        Assert.DoesNotContain("Pop-up", output);
        StartAds(null);
        Assert.Contains("Pop-up", Run("REMIND\n", Title().btnRateMe));
    }

    [Fact]
    public void RewardedVideoPaysOnlyWhenWatchedToTheEnd()
    {
        StartAds(null);
        Advertisement.adsAvailable = true;
        GameData.SaveCoin(120);
        // Finished pays 300 (120 + 300 = 420); Skipped pays nothing and prints a reminder instead.
        var output = Run("Finished\nSkipped\n", () => { Ads.Instance.ShowUnityVideoReward(); Ads.Instance.ShowUnityVideoReward(); });
        Assert.Contains("Congratulation you Get 300 coins", output);
        Assert.Contains("Please watch video until completed", output);
        Assert.Equal(420, GameData.LoadCoin());
        Advertisement.adsAvailable = false;
        Assert.Contains("No Video Ad", Run("", Ads.Instance.ShowUnityVideoReward));
    }

    [Fact]
    public void AdManagerStartsEveryNetworkIsKeptAndWarnsWhenUnityAdsNeverGetsReady()
    {
        Advertisement.adsAvailable = false;
        var output = StartAds(null);
        var ads = Ads.Instance;
        Assert.Equal("Admanager", ads.gameObject.name);
        foreach (var started in new[] { "Unity Ads: initialized", ", 172800)", "more apps cached at Default",
                     "SMART_BANNER banner YOUR_ADMOB_ANDROID_BANNER_ID at BOTTOM_CENTER", "Playhaven: started" })
            Assert.Contains(started, output);
        Application.LoadLevel("Title");
        Assert.Same(ads, Ads.Instance);
        // StartAds already ran one frame, so no warning appears within 14 seconds of Start, and it
        // does appear by 16 seconds.
        Assert.DoesNotContain("Warning", Run("", () => Frames(56)));
        Assert.Contains("Warning: Unity Ads failed to initialize", Run("", () => Frames(8)));
        UnityEngine.Object.Destroy(ads.gameObject);
        // A manager placed on a scene object becomes the instance and is renamed "Admanager".
        var placed = new GameObject("Ads").AddComponent<Ads>();
        Assert.Same(placed, Ads.Instance);
        Assert.Equal("Admanager", placed.gameObject.name);
    }

    // The only test that shows interstitials, so the shared counter starts at the first call.
    [Fact]
    public void InterstitialsAlternateUnityAdsAndFallBackToChartboost()
    {
        StartAds(null);
        Advertisement.adsAvailable = AdMobAndroid.adsAvailable = true;
        // With both networks ready, the first call shows AdMob and Unity Ads, and the second shows
        // AdMob only.
        var first = Run("", Ads.Instance.showInterstitial);
        var second = Run("", Ads.Instance.showInterstitial);
        Assert.Contains("AdMob: interstitial shown", first);
        Assert.Contains("Unity Ads: a video ad plays", first);
        Assert.Contains("AdMob: interstitial shown", second);
        Assert.DoesNotContain("Unity Ads", second);
        Advertisement.adsAvailable = AdMobAndroid.adsAvailable = false;
        // With neither network ready, Chartboost shows at both locations.
        var third = Run("", Ads.Instance.showInterstitial);
        Assert.DoesNotContain("AdMob: interstitial shown", third);
        Assert.Contains("Chartboost: interstitial shown at Default", third);
        Assert.Contains("Chartboost: interstitial shown at HomeScreen", third);
    }

    [Fact]
    public void RankShowsTheLeaderboardOnlyWithGameCenter()
    {
        var title = Title();
        // Without Game Center, btnRank prints nothing at all.
        GameCenterManager.IsInitialized = false;
        Assert.Empty(Run("", title.btnRank));
        GameCenterManager.IsInitialized = true;
        Assert.Contains("leaderboard HighScores shown", Run("", title.btnRank));
    }

    [Fact]
    public void RestoreAsksTheStoreAndRestoresNothing() =>
        Assert.Contains("nothing to restore", Run("", Title().btnRestore));
}
