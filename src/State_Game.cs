using StateMachines;
using StateMachines.game;

/// <summary>
/// Runs one match's state machine; when that machine stops, the app goes back to a new lobby.
/// </summary>
class State_Game : AState
{
    GameStateMachine gameStateMachine;

    public State_Game() { }

    public override IState NextState
    {
        get
        {
            return new State_Lobby();
        }
    }

    public override void ExitState()
    {

    }

    public override void UpdateState(float deltaTime)
    {
        if (gameStateMachine != null)
        {
            gameStateMachine.Update(deltaTime);
        }
    }

    internal override void InitState()
    {
        gameStateMachine = new GameStateMachine(GoNext);
    }

    void GoNext()
    {
        gameStateMachine = null;
        stateMachine.ChangeState(this);
    }
}
