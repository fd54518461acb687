/*
 * Game lifecycle contract: init, start, restart and reborn, plus a game-over callback.
 */
using System;

public interface IGame
{
    void GameInit();
    void GameStart();
    void GameRestart();
    void GameReborn();
    void SetGameOverCallBack(Action callBack);
}
