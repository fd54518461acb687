using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One match on the loaded arena: the roles in play, the kill count and the result. The match ends
/// once, when the player dies (a loss) or no rival is left (a win).
/// </summary>
class Game : IGame
{
    static Game instance;

    public static Game Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Game();
            }
            return instance;
        }
    }

    /// <summary>
    /// Every active role; each adds itself when enabled and leaves when disabled.
    /// </summary>
    public List<AGameRole> allRoles = new List<AGameRole>();

    public AGameRole currentPlayer;

    /// <summary>
    /// True when the player won the last match.
    /// </summary>
    public bool currentResult;

    public bool IsGameStart;

    public int currentLoseCountAtThisLevel;

    /// <summary>
    /// Names still free for the rivals of this match.
    /// </summary>
    public List<NameTable> WillUseName = new List<NameTable>();

    public Action<int> KillTipEvent;

    int killCount;

    public int KillCount
    {
        get
        {
            return killCount;
        }
        set
        {
            killCount = value;
            if (KillTipEvent != null)
            {
                KillTipEvent(killCount);
            }
        }
    }

    Action gameOverCallBack;

    ScenePart Scene
    {
        get
        {
            return LocalSceneManager.Instance.CurrentScene;
        }
    }

    /// <summary>
    /// Puts the player's ball on the arena's player point.
    /// </summary>
    public void GameInit()
    {
        currentPlayer = PlayerManager.Instance.Creat(PlayerManager.Instance.transform, Scene.GetRolePos(PlayerType.Player)[0], Vector3.zero);
    }

    /// <summary>
    /// Resets the match and puts one rival on each enemy point, each with a name and its AI started.
    /// </summary>
    public void GameStart()
    {
        KillCount = 0;
        currentResult = false;
        UIManager.Instance.GetUI("UI_Tip").Init(null);
        WillUseName.Clear();
        foreach (var id in AssetsManager.Instance.GetTableIDs(Tables.NameFile))
        {
            WillUseName.Insert(UnityEngine.Random.Range(0, WillUseName.Count + 1), (NameTable)AssetsManager.Instance.GetTableItem(Tables.NameFile, id));
        }
        currentPlayer.deathEvent = OnPlayerDeath;
        foreach (var pos in Scene.GetRolePos(PlayerType.Enemy))
        {
            Enemy enemy = EnemyManager.Instance.Creat(EnemyManager.Instance.transform, pos, Vector3.zero);
            enemy.GetComponent<AIController>().Init();
            enemy.deathEvent = OnEnemyDeath;
        }
    }

    void OnPlayerDeath()
    {
        GameOver(false);
    }

    void OnEnemyDeath()
    {
        if (!allRoles.Exists(one => one != currentPlayer))
        {
            GameOver(true);
        }
    }

    void GameOver(bool result)
    {
        if (gameOverCallBack == null)
        {
            return;
        }
        currentResult = result;
        IsGameStart = false;
        Action callBack = gameOverCallBack;
        gameOverCallBack = null;
        callBack();
    }

    public void SetGameOverCallBack(Action callBack)
    {
        gameOverCallBack = callBack;
    }

    /// <summary>
    /// A fresh match on the same arena.
    /// </summary>
    public void GameRestart()
    {
        EnemyManager.Instance.DestroyAll();
        PlayerManager.Instance.DestroyAll();
        GameInit();
        GameStart();
    }

    /// <summary>
    /// The dead player comes back at one of the arena's safe points.
    /// </summary>
    public void GameReborn()
    {
        List<Transform> safePos = Scene.GetSafePos();
        currentPlayer = PlayerManager.Instance.Creat(PlayerManager.Instance.transform, safePos[UnityEngine.Random.Range(0, safePos.Count)].position, Vector3.zero);
        currentPlayer.deathEvent = OnPlayerDeath;
    }
}
