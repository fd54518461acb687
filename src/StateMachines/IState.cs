/*
 * State contract: a state is entered with or without the previous state, updated with elapsed
 * time, exited, and reports its next state.
 */
namespace StateMachines
{
    interface IState
    {
        IState NextState { get; }
        void EnterState(StateMachine stateMachine);
        void EnterState(IState lastState, StateMachine stateMachine);
        void UpdateState(float deltaTime);
        void ExitState();
    }
}
