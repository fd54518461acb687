/*
 * Checks the layer between the game and the device SDK: when ads and rating prompts appear, how
 * online parameters override defaults, the play timer, the leaderboard, the demo scene and the
 * name table loader. Calls on the device side are read back as strings from
 * EngineHost.DeviceCalls, and the device's answers are fed in with the "send" command. Calls
 * counts entries by how they end, and PlayAndLose plays one round from the lobby back to the
 * lobby.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SdkTests : GameTest
{
    static int Calls(string ending) { return EngineHost.DeviceCalls.Count(c => c.EndsWith(ending)); }

    /// <summary>
    /// One round means start, let the countdown finish within 60 frames, lose, and restart into the
    /// lobby.
    /// </summary>
    static void PlayAndLose()
    {
        Run("click Canvas/UI_Main/start", "frames 60");
        KnockOff(Player);
        Run("frames 5", "click Canvas/UI_Over/restart", "frames 5");
    }

    [Fact]
    public void AnAdFollowsEachMatchAndTheThirdOfTheDayAsksForARating()
    {
        // By default each match is followed by an interstitial. In the third round the rating
        // prompt comes in place of the ad, so the count stays at 2 until the fourth round, and the
        // prompt keeps this title under the German locale.
        Locale("en-US");
        Boot();
        PlayAndLose();
        Assert.Equal(1, Calls("ShowInterstitialAd(0)"));
        Locale("de-DE");
        PlayAndLose();
        PlayAndLose();
        Assert.Equal(2, Calls("ShowInterstitialAd(0)"));
        Assert.Equal(1, EngineHost.DeviceCalls.Count(c => c.Contains("RateWithTip(SDK, RATE US！")));
        PlayAndLose();
        Assert.Equal(3, Calls("ShowInterstitialAd(0)"));
    }

    [Fact]
    public void AdsWaitForTheirFrequencyAndInterval()
    {
        // With frequency 2 only the second match shows an ad. The fourth qualifies by count but
        // comes within the 10-second interval after that ad.
        Params("AdsDisplayFrequency=2\nAdsDisplayIntervalTime=10\n");
        Boot();
        PlayAndLose();
        Assert.Equal(0, Calls("ShowInterstitialAd(0)"));
        PlayAndLose();
        Assert.Equal(1, Calls("ShowInterstitialAd(0)"));
        PlayAndLose();
        PlayAndLose();
        Assert.Equal(1, Calls("ShowInterstitialAd(0)"));
    }

    [Fact]
    public void OnlineParametersReplaceTheSettingsThatAreNotEmpty()
    {
        Locale("de-DE");
        // Blank values such as Max_FightTime and TimeRange keep their defaults of 5 and 0-24.
        // Filled ones replace the defaults, and the level table is rebuilt from the two listed
        // rows.
        Params("Min_FightTime=1.5\nMax_FightTime=\nHit_Trail_Force=9\nLevel_Table_Count=2\nLevel_Table_1=1,1,10\nLevel_Table_2=2,1.5,15\nBanner=1\nRateTitleEN=Hey\nTimeRange=\n");
        Boot();
        Assert.Equal(1.5f, GameDefine.Min_FightTime);
        Assert.Equal(5f, GameDefine.Max_FightTime);
        Assert.Equal(9f, GameDefine.Hit_Trail_Force);
        Assert.Equal(new[] { 1, 2 }, GameDefine.LEVELTABLE.Keys);
        Assert.Equal(1.5f, GameDefine.LEVELTABLE[2].scaleSize);
        Assert.Equal("1", AndroidSDK.BANNER);
        Assert.Equal("Hey", AndroidSDK.RateTitleEN);
        Assert.Equal("0-24", AndroidSDK.TIME_RANGE);
    }

    [Fact]
    public void WithoutOnlineParametersTheDefaultsStay()
    {
        // With no parameters the defaults are 2 for Min_FightTime, ten level rows and the banner
        // off.
        Boot();
        Assert.Equal(2f, GameDefine.Min_FightTime);
        Assert.Equal(10, GameDefine.LEVELTABLE.Count);
        Assert.Equal("0", AndroidSDK.BANNER);
    }

    [Fact]
    public void SdkCallsReachTheDeviceAndItsAnswersTheCallers()
    {
        Params("Interstitial=1\nVideo=1\nBanner=1\n");
        Boot();
        var sdk = AndroidSDK.Instance;
        bool? interstitial = null, video = null, rated = null;
        string paid = null;
        // The device reports the video as ready before any call is made.
        Run("send SDK VideoInitSucc 1");
        sdk.CAll_ShowBannerAd();
        sdk.CAll_ShowInterstitialAd(r => interstitial = r);
        sdk.CAll_ShowVideoAdByCallBack(r => video = r);
        sdk.Call_Pay("6", "check", r => paid = r);
        sdk.ShowToast("hi");
        sdk.GA_Event("win", new Dictionary<string, string> { { "kills", "3" } }, 2);
        sdk.Rate(r => rated = r, true);
        // The device answers both ads with false and the payment with "0". RateBlock completes the
        // rating, and the pause then stores a run time of 0.
        Run("frames 1", "send SDK RateBlock", "pause");
        Assert.False(interstitial);
        Assert.False(video);
        Assert.Equal("0", paid);
        Assert.True(rated);
        Assert.Equal("True", PlayerPrefs.GetString("IsRated"));
        Assert.True(PlayerPrefs.HasKey("FirstStartTime"));
        Assert.Equal(0, PlayerPrefs.GetInt("RunTime", -1));
        // Each call reaches the activity exactly once, and the dictionary arrives as a Java
        // HashMap.
        foreach (var call in new[] { "ShowBannerAd()", "ShowInterstitialAd(1)", "ShowVideoAd()", "Pay(6, check)", "ShowToast(hi)", "GA_Event(win, java.util.HashMap{kills=3}, 2)" })
            Assert.Equal(1, Calls("currentActivity." + call));
        // Rate with false leads to exactly one interstitial call, with argument 0.
        sdk.Rate(null, false);
        Assert.Equal(1, Calls("ShowInterstitialAd(0)"));
        // With both switches set to "0", the callbacks still receive false.
        AndroidSDK.INTERSTITIAL = AndroidSDK.VIDEO = "0";
        interstitial = video = null;
        sdk.CAll_ShowInterstitialAd(r => interstitial = r);
        sdk.CAll_ShowVideoAdByCallBack(r => video = r);
        Assert.False(interstitial);
        Assert.False(video);
    }

    [Fact]
    public void ARatingIsKeptWithoutACallback()
    {
        Boot();
        // Without a callback, the rating answer is still stored in IsRated.
        AndroidSDK.Instance.Rate(null, true);
        Run("send SDK RateBlock");
        Assert.Equal("True", PlayerPrefs.GetString("IsRated"));
    }

    [Fact]
    public void PlayTimerShowsMinutesAndSecondsAndIsSavedOnPause()
    {
        // 125 saved seconds show as 02:05. After 60 frames the timer shows 02:04, and the pause
        // saves 124.
        Save("timing", 125);
        Save("if_timing", 1);
        Boot();
        Assert.Equal("02:05", AndroidSDK.Instance.ShowTime());
        Run("frames 60", "pause");
        Assert.Equal("02:04", AndroidSDK.Instance.ShowTime());
        Assert.Equal(124, PlayerPrefs.GetInt("timing"));
        Assert.Equal(1, PlayerPrefs.GetInt("if_timing"));
    }

    [Fact]
    public void TheTimerRunsFromTheFirstLaunch()
    {
        // A first launch starts the timer at 03:00, so 60 frames leave 02:59.
        Boot();
        Run("frames 60");
        Assert.Equal("02:59", AndroidSDK.Instance.ShowTime());
    }

    [Fact]
    public void LeaderboardSignsInReportsAndShows()
    {
        // A signed-in user gets a true sign-in callback, and reporting 7 makes both the local and
        // the best score 7, at rank 1.
        EngineHost.SignInSocialUser("tester");
        bool? signed = null, reported = null;
        GameCenterManager.Instance.SetGameCenterInitCallBack(r => signed = r);
        GameCenterManager.Instance.ReportScore(7, r => reported = r);
        GameCenterManager.Instance.ReportProgress(3, "FirstKill");
        GameCenterManager.Instance.ShowLeaderboardUI();
        Assert.True(signed);
        Assert.True(reported);
        Assert.Equal(7, GameCenterManager.Instance.LocalScore);
        Assert.Equal(7, GameCenterManager.Instance.MaxScore);
        Assert.Equal(1, GameCenterManager.Instance.Rank);
    }

    [Fact]
    public void WithoutSignInTheLeaderboardRefuses()
    {
        bool? reported = null;
        // Without sign-in, the report is refused and the local score stays 0.
        GameCenterManager.Instance.ReportScore(7, r => reported = r);
        Assert.False(reported);
        Assert.Equal(0, GameCenterManager.Instance.LocalScore);
    }

    [Fact]
    public void SdkDemoButtonsShowTheAnswers()
    {
        // The demo scene shows the device's answer to each button as text on screen. Each triangle
        // and circle button must make exactly one device call.
        Scene.BuildSdkDemo();
        Assert.Contains("在线参数错误", Run("frames 1", "screen"));
        Assert.Contains("开屏广告已关闭", Run("send SDKDemo OnZYSDKShowBigPicButtonClicked", "frames 1", "screen"));
        Assert.Contains("当前不处于复查状态", Run("send SDKDemo OnZYSDKCheckSecondReviewButtonClicked", "screen"));
        Run("send SDKDemo OnZYSDKShowTriangleAdButtonClicked", "send SDKDemo OnZYSDKHideTriangleAdButtonClicked",
            "send SDKDemo OnZYSDKShowCircleAdButtonClicked", "send SDKDemo OnZYSDKHideCircleAdButtonClicked",
            "send SDKDemo OnZYSDKRateButtonClicked", "send SDKDemo RateBlock");
        foreach (var call in new[] { "ShowAdTriangle(1)", "HideAdTriangle()", "ShowAdCircle(0.8, 0.85, 1)", "HideAdCircle()" })
            Assert.Equal(1, Calls("ZYSDKU3D." + call));
        Assert.Contains(EngineHost.DeviceCalls, c => c.Contains("RateWithTip(SDKDemo, 玩的开心吗？"));
        Assert.Contains("评论成功", Run("screen"));
    }

    [Fact]
    public void NameFileRowsSkipCommentsBlankLinesAndRepeatedIds()
    {
        Directory.CreateDirectory(Path.Combine(dir, "res", "TextAsset"));
        // The comment row and blank row are skipped, and id 3 keeps its first row. " #Cy " is
        // trimmed, so a # inside a field is kept. Both \r\n and \n line endings appear.
        File.WriteAllText(Path.Combine(dir, "res", "TextAsset", "NameFiles.txt"), "# ID,Name,CountryType\r\n\r\n3,Ann,1\r\n3,Bob,2\n4, #Cy ,4\n");
        // Pointing the resource path at the new folder and resetting the host reloads the tables
        // from this file.
        Environment.SetEnvironmentVariable("STANDIN_RESOURCES", Path.Combine(dir, "res"));
        EngineHost.Reset();
        Assert.Equal(new[] { 3, 4 }, AssetsManager.Instance.GetTableIDs(Tables.NameFile));
        var ann = (NameTable)AssetsManager.Instance.GetTableItem(Tables.NameFile, 3);
        Assert.Equal("Ann", ann.GetNameStr());
        // Country type 1 maps to CountryType.China, and an id with no row gives null.
        Assert.Equal(CountryType.China, ann.countryType);
        Assert.Equal("#Cy", ((NameTable)AssetsManager.Instance.GetTableItem(Tables.NameFile, 4)).GetNameStr());
        Assert.Null(AssetsManager.Instance.GetTableItem(Tables.NameFile, 5));
    }
}
