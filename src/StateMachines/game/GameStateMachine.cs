using StateMachines;

namespace StateMachines.game
{
    /// <summary>
    /// One match: starts in State_Start and runs until State_Over stops it.
    /// </summary>
    class GameStateMachine : StateMachine
    {
        private System.Action OverEvent;
        public GameStateMachine(System.Action overEvent)
        {
            StartStateMachine(new State_Start());
            OverEvent = overEvent;
        }

        public void StopStateMachine()
        {
            CloseStateMachin();
            if (OverEvent != null)
            {
                OverEvent();
            }
        }
    }
}
