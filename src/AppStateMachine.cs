using StateMachines;

/// <summary>
/// The whole app: loading, then the lobby and the game in turn.
/// </summary>
class AppStateMachine : StateMachine
{
    public AppStateMachine()
    {
        StartStateMachine(new State_Load());
    }
}
