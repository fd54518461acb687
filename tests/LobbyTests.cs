/*
 * Checks that the lobby shows the saved preferences and that its controls write changes straight
 * back to PlayerPrefs. Each test stores preferences, boots the game and drives it with text
 * commands through Run. It then asserts on the text dump from the "screen" command or on
 * PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest
{
    [Fact]
    public void BootShowsTheLobbyFromTheSave()
    {
        // Face 3, colour 2, 100 points and the name Ann are stored before boot, and each assertion
        // below reads one of them back from the dump.
        Save("CurrentPlayerFaceId", 3); Save("CurrentPlayerChangeColor", 2);
        Save("CurrentIntegral", 100); Save("LocalPlayerName", "Ann");
        Boot();
        string screen = Run("screen");
        // The transition image must already be fully transparent when the lobby is shown.
        Assert.Contains("image Canvas/UI_Tranist: - RGBA(0.00, 0.00, 0.00, 0.00)", screen);
        Assert.Contains("text  Canvas/UI_Main/rankTitle: Siver IV", screen);
        Assert.Contains("image Canvas/UI_Main/rankImage: DuanWei_01", screen);
        // With 100 points the player is in band Siver IV at place 749.
        Assert.Contains("text  Canvas/UI_Main/ranking: Rank:749", screen);
        Assert.Contains("field Canvas/UI_Main/input: [Ann]", screen);
        Assert.Contains("ball Player(Clone) at (0.00, 0.50, -4.00) scale 1.00 face face_3 colour RGBA(0.29, 1.00, 0.35, 1.00)", screen);
    }

    [Fact]
    public void FaceButtonsWrapOverTheChoosableFacesAndSave()
    {
        Boot();
        // Previous gives face 4 and next from 4 gives face 1, so the choosable faces wrap over 1
        // to 4 and each step is saved.
        Run("click Canvas/UI_Main/previousFaceBtn");
        Assert.Contains("face face_4", Run("screen"));
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentPlayerFaceId"));
        Run("click Canvas/UI_Main/nextFaceBtn");
        Assert.Contains("face face_1", Run("screen"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentPlayerFaceId"));
    }

    [Fact]
    public void ColourButtonsWrapOverFourAndSave()
    {
        Boot();
        // Previous from the default colour gives 3 and next from 3 gives 0, so four colours, 0 to
        // 3, wrap around.
        Run("click Canvas/UI_Main/previousColorBtn");
        Assert.Contains("colour RGBA(0.97, 0.41, 0.00, 1.00)", Run("screen"));
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentPlayerChangeColor"));
        Run("click Canvas/UI_Main/nextColorBtn");
        Assert.Contains("colour RGBA(0.80, 0.03, 1.00, 1.00)", Run("screen"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentPlayerChangeColor"));
    }

    [Fact]
    public void AnOutOfRangeSavedFaceIsWrappedAndWrittenBack()
    {
        // Face 9 is outside the choosable range, so boot must show face 1 and save 1, and the bad
        // value does not stay in the store.
        Save("CurrentPlayerFaceId", 9);
        Boot();
        Assert.Contains("face face_1", Run("screen"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentPlayerFaceId"));
    }

    [Fact]
    public void TypedNameIsSavedAndShownAsTheWinner()
    {
        Boot();
        // Typing stores the name at once, and the win screen later shows it as the winner.
        Run("type Canvas/UI_Main/input Zed");
        Assert.Equal("Zed", PlayerPrefs.GetString("LocalPlayerName"));
        StartMatch();
        foreach (var enemy in Enemies) KnockOff(enemy);
        Run("frames 110");
        Assert.Contains("text  Canvas/UI_Over/killTip/name: Zed", Run("screen"));
    }

    [Fact]
    public void CustomisationPanelSlidesInAndOut()
    {
        Boot();
        var rankUI = Ui("UI_Main/RankUI").transform;
        var switchUI = Ui("UI_Main/SwitchUI").transform;
        // Sixty frames are enough for the slide to finish, and the two panels swap places 1080
        // units apart along x.
        Run("click Canvas/UI_Main/switchBtn", "frames 60");
        Assert.Equal(new Vector3(-1080, 0, 0), rankUI.localPosition);
        Assert.Equal(Vector3.zero, switchUI.localPosition);
        Run("click Canvas/UI_Main/exitSwitchBtn", "frames 60");
        Assert.Equal(Vector3.zero, rankUI.localPosition);
        Assert.Equal(new Vector3(1080, 0, 0), switchUI.localPosition);
    }

    [Fact]
    public void BackKeyInTheLobbyQuitsThroughTheDevice()
    {
        Boot();
        Run("key Escape");
        // In the lobby, Escape reaches the device's quit call and also asks the engine to quit.
        Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.AppQuit()", EngineHost.DeviceCalls);
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void DeleteKeyWipesTheSavedPreferences()
    {
        Save("LocalPlayerName", "Ann");
        Boot();
        Run("key Delete");
        Assert.False(PlayerPrefs.HasKey("LocalPlayerName"));
        // Nothing in this test saves FirstStartTime, so its absence shows the whole store was
        // wiped, not only the keys saved above.
        Assert.False(PlayerPrefs.HasKey("FirstStartTime"));
    }

    [Theory]
    [InlineData(0, "Bronze V", "DuanWei_02", "Rank:16516")]
    [InlineData(56, "Siver V", "DuanWei_01", "Rank:9561")]
    [InlineData(2000, "Dimond I", "DuanWei_05", "Rank:1")]
    [InlineData(2500, "Challenger", "DuanWei_05", "Rank:500")]
    public void RankBandsAndPlacesFollowThePoints(int points, string title, string image, string place)
    {
        Save("CurrentIntegral", points);
        Boot();
        string screen = Run("screen");
        // The trailing newline or space pins the whole value, so "Rank:1" cannot match inside
        // "Rank:16516".
        Assert.Contains("rankTitle: " + title + "\n", screen);
        Assert.Contains("rankImage: " + image + " ", screen);
        Assert.Contains("ranking: " + place + "\n", screen);
    }
}
