/*
 * Countdown before play: entry starts the game and opens the start UI with GoNext as its action.
 * GoNext moves to State_Doing, and ExitState then closes the start UI.
 */
using StateMachines;
using UnityEngine;

namespace StateMachines.game
{ internal class State_Start:AState
    { 
        public State_Start() { }

        public override IState NextState
        {
            get
            {
                return new State_Doing();
            }
        }

        public override void ExitState()
        {
            
            UIManager.Instance.CloseUI("UI_Start");
        }

        public override void UpdateState(float deltaTime)
        {
           
        }

        internal override void InitState()
        { 


            Game.Instance.GameStart();
            // UI_Start stores events[0] as its finish action.
            UIManager.Instance.GetUI("UI_Start", true).Init(new System.Action[] { GoNext });
        }

        void GoNext()
        {
            stateMachine.ChangeState(this);
        }
    }
}
