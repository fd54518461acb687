/*
 * Pass-through state: InitState asks to move on at once, so entering it leads straight to a new
 * State_Lobby within the same call.
 */
using StateMachines;
using UnityEngine;

class State_Load:AState
{
    public State_Load() { }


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
     
    }

    internal override void InitState()
    {
        stateMachine.ChangeState(this);
    
    }
}
