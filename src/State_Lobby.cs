/*
 * Lobby state: entry loads the scene, and when loading ends SwitchEnd initialises the game. It
 * then opens the main menu with a start action and the player's four face and colour switches.
 * Starting moves to State_Game.
 */
using StateMachines;
using UnityEngine;

class State_Lobby : AState
{
    UI_Main ui;

    public State_Lobby() { }

    public override IState NextState
    {
        get
        {
            return new State_Game();
        }
    }

    public override void ExitState()
    {
        ui.Exit();
        UIManager.Instance.CloseUI("UI_Main");
    }

    public override void UpdateState(float deltaTime)
    { 
    }

    internal override void InitState()
    { 
        LocalSceneManager.Instance.LoadScene(SwitchEnd);
        
    }


    void SwitchEnd()
    {
        Game.Instance.GameInit();
        ui = (UI_Main)UIManager.Instance.GetUI("UI_Main");
        // The order must match UI_Main.Init: start, previous face, next face, previous colour,
        // next colour.
        ui.Init(new System.Action[] { GoNext,
                    ((Player)Game.Instance.currentPlayer).SwitchPreviousFace,
                    ((Player)Game.Instance.currentPlayer).SwitchNextFace,
                    ((Player)Game.Instance.currentPlayer).SwitchPreviousColor,
                    ((Player)Game.Instance.currentPlayer).SwitchNextColor
                        
        }); 
    }
    void GoNext()
    {
        stateMachine.ChangeState(this);
    }
    
}
