/*
 * Starts in State_Main when it is built. StopStateMachine clears the states and then calls the
 * callback passed to the constructor, if there is one.
 */
using StateMachines;
using StateMachines.game;


namespace StateMachines.lobby
{
    class LobbyStateMachine:StateMachine 
    { private System.Action OverEvent;
        public LobbyStateMachine(System.Action overEvent)
        {
            StartStateMachine(new State_Main());
            OverEvent = overEvent;
        }

      public  void StopStateMachine()
        {
            CloseStateMachin();
            if (OverEvent != null)
            {
                OverEvent();
            } 
        }

    }
     
}
