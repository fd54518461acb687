/*
 * Plays matches through the same command driver and checks the rules of a round: the countdown,
 * steering, rival targets, the push and squash of bumps, kill credit and levelling, and the saved
 * result of a win or a loss. Some tests only click start and run 5 frames, which stops inside the
 * countdown, instead of calling StartMatch. Restart and reborn are checked both from the over
 * screen and through IGame. The last test checks that a state that has already handed over cannot
 * move the flow on again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests : GameTest
{
    [Fact]
    public void StartingAMatchCountsDownAndBringsNamedRivals()
    {
        Boot();
        // Five frames in, the countdown shows Ready and four rivals have spawned, each with a name
        // title.
        Run("click Canvas/UI_Main/start", "frames 5");
        string ready = Run("screen");
        Assert.Contains("text  Canvas/UI_Start/readly: Ready", ready);
        Assert.Equal(4, Enemies.Length);
        Assert.Equal(4, ready.Split('\n').Count(l => l.StartsWith("text  Canvas/UI_Tip/NameTitle(Clone)/name: ")));
        // The dump writes "-" for an image with no sprite, so a flag line without "- " means a
        // flag sprite is set.
        Assert.Contains(ready.Split('\n'), l => l.StartsWith("image Canvas/UI_Tip/NameTitle(Clone)/flag: ") && !l.Contains("flag: - "));
        // Ready turns to Go! after another 30 frames, and 30 more bring up the in-match kill
        // counter at 0.
        Assert.Contains("text  Canvas/UI_Start/go: Go!", Run("frames 30", "screen"));
        Assert.Contains("text  Canvas/UI_Doing/killTip:  Kills : 0", Run("frames 30", "screen"));
        Assert.True(Game.Instance.IsGameStart);
    }

    [Fact]
    public void DraggingSteersThePlayer()
    {
        Boot();
        StartMatch();
        Assert.True(Player.transform.forward.z > 0.99f);
        // A rightward drag turns the player from facing +z to facing +x, and the next 10 frames
        // must carry it more than 0.8 units along x.
        Run("drag 300 0 5");
        Assert.True(Player.transform.forward.x > 0.99f);
        float x = Player.transform.position.x;
        Run("frames 10");
        Assert.True(Player.transform.position.x > x + 0.8f);
        // Facing +x, a drag up (to +z) lies on the player's left: a full roll to the left.
        var stick = (ADirectionController)Player.Movent.controller;
        // The touch goes down at (400, 300) and moves to (400, 600) over two frames, which gives
        // the controller an upward drag.
        EngineHost.SetTouch(new Vector2(400, 300));
        EngineHost.SetKey(KeyCode.Mouse0, true);
        EngineHost.Frame();
        EngineHost.SetTouch(new Vector2(400, 600));
        EngineHost.Frame();
        Assert.Equal(-1, stick.GetRotateZ(Player.transform));
    }

    [Fact]
    public void RivalsPatrolSafePointsAndFightWhoeverBumpedThem()
    {
        Boot();
        StartMatch();
        var safe = LocalSceneManager.Instance.CurrentScene.GetSafePos().Select(t => t.position).ToList();
        // Before any contact, each rival's target is one of the positions returned by GetSafePos.
        Assert.All(Enemies, e => Assert.Contains(e.GetComponent<AIController>().TargetPos, safe));
        var enemy = Enemies[0];
        // A rival placed 0.9 units in front of the player is bumped within two frames and switches
        // its target to the player's position.
        enemy.transform.position = Player.transform.position + Player.transform.forward * 0.9f;
        Run("frames 2");
        Assert.Equal(Player.transform.position, enemy.GetComponent<AIController>().TargetPos);
    }

    [Fact]
    public void HeadOnBumpsPushBothByMassShareAndSquash()
    {
        Boot();
        Run("click Canvas/UI_Main/start", "frames 5");
        // At level 3 the player has mass 13 against the rival's 10, a total of 23. Each ball gets
        // the other's share times 15: the rival moves at 13/23 × 15 ≈ 8.48, and the player is
        // thrown back at 10/23 × 15 ≈ 6.52.
        Player.Level = 3;
        var enemy = Meet(180);
        Assert.Equal(13f / 23 * 15, enemy.Movent.Rigidbody.velocity.z, 3);
        Assert.Equal(-10f / 23 * 15, Player.Movent.Rigidbody.velocity.z, 3);
        // The bumped rival's body is squashed to 0.85 on x and spark and splash effects appear; 20
        // frames later every effect has been removed.
        Assert.Equal(0.85f, Field<Transform>(enemy.Model, "ballBody").localScale.x, 3);
        Assert.Contains(EffectManager.Instance.GetComponentsInChildren<AEffect>(), e => e.name == "Spark(Clone)");
        Assert.Contains(EffectManager.Instance.GetComponentsInChildren<AEffect>(), e => e.name == "Splash(Clone)");
        Run("frames 20");
        Assert.Empty(EffectManager.Instance.GetComponentsInChildren<AEffect>());
    }

    [Fact]
    public void AGlancingBumpPushesLess()
    {
        Boot();
        Run("click Canvas/UI_Main/start", "frames 5");
        // The player at yaw 45 meets the rival 0.9 units ahead on z. Equal masses give a share of
        // 0.5 of 15, and the glancing angle takes a further factor of 0.5^0.25, about 6.31 in all.
        Player.transform.position = new Vector3(0, 0.5f, -2);
        Player.transform.eulerAngles = new Vector3(0, 45, 0);
        var enemy = Enemies[0];
        enemy.transform.position = new Vector3(0, 0.5f, -1.1f);
        enemy.transform.eulerAngles = new Vector3(0, 180, 0);
        Run("frames 1");
        Assert.Equal(0.5f * 15 * Mathf.Pow(0.5f, 0.25f), enemy.Movent.Rigidbody.velocity.magnitude, 3);
    }

    [Fact]
    public void ATailHitShowsTheHitFaceUsesTheFixedForceAndCannotPushBack()
    {
        Boot();
        Run("click Canvas/UI_Main/start", "frames 5");
        // In a tail hit the rival gets exactly Hit_Trail_Force and the player keeps no speed along
        // z. The rival shows face_0 with its tail effect on until 30 frames have passed.
        var enemy = Meet(0);
        Assert.Equal(GameDefine.Hit_Trail_Force, enemy.Movent.Rigidbody.velocity.z, 3);
        Assert.Equal(0, Player.Movent.Rigidbody.velocity.z, 1);
        Assert.Equal("face_0", Field<MeshRenderer>(enemy.Model, "faceMesh").material.mainTexture.name);
        Assert.True(Field<ParticleSystem>(enemy.Model, "tailEffect").gameObject.activeSelf);
        Run("frames 30");
        Assert.Equal("face_" + enemy.CurrentFaceId, Field<MeshRenderer>(enemy.Model, "faceMesh").material.mainTexture.name);
    }

    [Fact]
    public void KnockingARivalOffGivesThePlayerItsLevelAndAKill()
    {
        Boot();
        StartMatch();
        // A level 2 rival is worth +2 to a level 1 player. That gives level 3, mass 13, scale 1.3
        // and trail time 0.5 + 3 × 0.03 = 0.59, and the rival is disabled within 30 frames.
        var enemy = Meet(180);
        enemy.Level = 2;
        KnockOff(enemy);
        string screen = Run("frames 2", "screen");
        Assert.Contains("text  Canvas/UI_Doing/killTip:  Kills : 1", screen);
        Assert.Contains("text  Canvas/UI_Tip/tip_LevelUp: +2", screen);
        Run("frames 30");
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal(3, Player.Level);
        Assert.Equal(13, Player.Movent.Rigidbody.mass);
        Assert.Equal(1.3f, Player.transform.localScale.x, 3);
        Assert.Equal(0.5f + 3 * 0.03f, Player.GetComponent<TrailRenderer>().time, 3);
    }

    [Fact]
    public void KillCreditLastsOneSecondAndLevelsStopAtTheTableEnd()
    {
        Boot();
        Run("click Canvas/UI_Main/start", "frames 5");
        var late = Meet(180);
        // After 51 frames the bump is too old for credit, so the knock-off leaves the player at
        // level 1 and adds no kill.
        Run("frames 51");
        KnockOff(late);
        Run("frames 2");
        Assert.Equal(1, Player.Level);
        // From level 9, a level 5 rival would give 14, but the level stops at Level_Table_Count,
        // and this knock-off is the only kill counted.
        Player.Level = 9;
        var next = Meet(180);
        next.Level = 5;
        KnockOff(next);
        Run("frames 2");
        Assert.Equal(GameDefine.Level_Table_Count, Player.Level);
        Assert.Equal(1, Game.Instance.KillCount);
    }

    [Fact]
    public void AWinAfterTwoSecondsAddsTheKillsToThePoints()
    {
        EngineHost.SignInSocialUser("tester");
        Save("CurrentIntegral", 10);
        Save("KillCount", 4);
        Boot();
        StartMatch();
        // Only the rival the player met counts as a kill. At 90 frames only the victory tween is
        // running, and by 110 the over screen shows rank 1 and one kill.
        var first = Meet(180);
        KnockOff(first);
        foreach (var enemy in Enemies) KnockOff(enemy);
        Run("frames 90");
        Assert.Null(Ui("UI_Over"));
        Assert.True(Player.TweenVictory.isPlaying);
        string over = Run("frames 20", "screen");
        Assert.Contains("text  Canvas/UI_Over/rank: 1", over);
        Assert.Contains("text  Canvas/UI_Over/kill: 1", over);
        Assert.Contains("text  Canvas/UI_Over/winTip: You win! Winner:", over);
        Assert.Contains("text  Canvas/UI_Over/killTip/name: Player", over);
        // The points go from 10 to 11 and the stored kill total from 4 to 5, and that total is
        // reported as the leaderboard score.
        Assert.Equal(11, PlayerPrefs.GetInt("CurrentIntegral"));
        Assert.Equal(5, PlayerPrefs.GetInt("KillCount"));
        Assert.Equal(5, GameCenterManager.Instance.LocalScore);
    }

    [Fact]
    public void ALossNamesTheKillerOrYourselfAndCostsAPointNeverBelowZero()
    {
        Save("CurrentIntegral", 1);
        Boot();
        StartMatch();
        var killer = Meet(180);
        KnockOff(Player);
        string over = Run("frames 5", "screen");
        // Losing first among five balls ranks 5, names the rival that last bumped the player, and
        // drops the points from 1 to 0.
        Assert.Contains("text  Canvas/UI_Over/rank: 5", over);
        Assert.Contains("text  Canvas/UI_Over/killTip/name: " + killer._Name.GetNameStr(), over);
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentIntegral"));
        Assert.Equal(1, Game.Instance.currentLoseCountAtThisLevel);
        // The second loss has no recent bumper, so the killer reads "yourself", and the points
        // stay at 0 instead of going negative.
        Run("click Canvas/UI_Over/restart", "frames 5", "click Canvas/UI_Main/start", "frames 60");
        KnockOff(Player);
        Assert.Contains("text  Canvas/UI_Over/killTip/name: yourself", Run("frames 5", "screen"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentIntegral"));
    }

    [Fact]
    public void RestartGoesBackToTheLobbyWithANewArenaAndPlayer()
    {
        Boot();
        var arena = LocalSceneManager.Instance.CurrentScene;
        var player = Player;
        StartMatch();
        var enemies = Enemies;
        KnockOff(Player);
        Run("frames 5", "click Canvas/UI_Over/restart", "frames 5");
        Assert.NotNull(Ui("UI_Main"));
        Assert.Null(Ui("UI_Over"));
        // Unity's == null is true for destroyed objects, so this checks that restart destroyed the
        // old arena, player and rivals.
        Assert.True(arena == null && player == null && enemies.All(e => e == null));
        Assert.NotNull(LocalSceneManager.Instance.CurrentScene);
        Assert.True(Player.gameObject.activeInHierarchy);
        Assert.Empty(Enemies);
    }

    [Fact]
    public void RestartAndRebornRunThroughIGame()
    {
        Boot();
        StartMatch();
        var enemies = Enemies;
        IGame game = Game.Instance;
        // GameRestart spawns four new rivals within one frame, none of them carried over from
        // before.
        game.GameRestart();
        Run("frames 1");
        Assert.Equal(4, Enemies.Length);
        Assert.DoesNotContain(Enemies, enemies.Contains);
        KnockOff(Player);
        Run("frames 2");
        Assert.False(Player.gameObject.activeSelf);
        // GameReborn brings the knocked-off player back at once, on one of the positions from
        // GetSafePos.
        game.GameReborn();
        Assert.True(Player.gameObject.activeSelf);
        Assert.Contains(Player.transform.position, LocalSceneManager.Instance.CurrentScene.GetSafePos().Select(t => t.position));
    }

    [Fact]
    public void AStaleStateCannotMoveTheMachineOn()
    {
        Boot();
        StartMatch();
        ((UI_Start)UIManager.Instance.GetUI("UI_Start")).GoNext();
        Assert.NotNull(Ui("UI_Doing"));
        Assert.True(Game.Instance.IsGameStart);
    }
}
