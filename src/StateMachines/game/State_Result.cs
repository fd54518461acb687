/*
 * Pause after a round ends: entry stops the game. A win plays the player's victory tween and moves
 * to State_Over after two seconds. A loss moves there at once, from inside InitState.
 */
using StateMachines;
using UnityEngine;

namespace StateMachines.game
{ 
    class State_Result:AState
    {
        float delay;
    
        public State_Result() { }

        public override IState NextState
        {
            get
            {
                return new State_Over();
            }
        }

        public override void ExitState()
        {
            
        }

        public override void UpdateState(float deltaTime)
        {
            if (Game.Instance.currentResult)
            {
                // Frame time comes from Time.deltaTime, not from the parameter. The check repeats
                // every frame until the change goes through.
                delay += Time.deltaTime;
                if (delay >= 2f)
                {
                    stateMachine.ChangeState(this);
                }
            }
        }

        internal override void InitState()
        {
            Game.Instance.IsGameStart = false;
            if (Game.Instance.currentResult)
            {
                //模型走掉发光
                ((Player)Game.Instance.currentPlayer).TweenVictory.Play();
             
            }
            else
            {
                stateMachine.ChangeState(this);
            }

        }
    }
}
