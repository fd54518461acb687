/*
 * Lobby state with no behaviour: every hook is empty and NextState is null. ChangeState from it
 * therefore returns false, and the machine stays here until stopped.
 */
using StateMachines;
using UnityEngine;

namespace StateMachines.lobby
{
    class State_Main : AState
    {
        public State_Main() { }

        public override IState NextState
        {
            get
            {
                return null;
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
         
        }
    }

}
