/*
 * Runs one state at a time along a chain in which each state's NextState names its successor.
 * Update forwards frame time to the current state. Closing clears both references, so updates
 * stop.
 */
using UnityEngine;

namespace StateMachines
{
    class StateMachine
    {
        IState mlastState;
        IState mCurrentState;

        public StateMachine() { }
        protected void StartStateMachine(IState StartState)
        {
            if (StartState != null)
            {
                mCurrentState = StartState;
                mCurrentState.EnterState(this);
            }
        }
        /// <summary>
        /// Only the current state can trigger a change; a state that has already been replaced gets
        /// false. A null NextState also returns false and leaves the current state in place.
        /// </summary>
        internal virtual bool ChangeState(IState fromState)
        {
            if (fromState != null)
            {
                if (mCurrentState != null && fromState.Equals(mCurrentState))
                {
                    IState state = mCurrentState.NextState;
                    Debug.Log(Time.time + ": " + fromState.GetType() + " 状态切换至 " + (state != null ? state.GetType().ToString() : "null"));
                    if (state != null)
                    {
                        if (mCurrentState != null)
                        {
                            mCurrentState.ExitState();
                        }
                        mlastState = mCurrentState;
                        mCurrentState = state;
                        // Entry runs InitState at once, and some states call ChangeState from
                        // inside it, so both fields must be updated before this call.
                        mCurrentState.EnterState(mlastState, this);
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        internal virtual void Update(float deltaTime)
        {
            if (mCurrentState != null)
            {
                mCurrentState.UpdateState(deltaTime);
            }
        }

        /// <summary>
        /// 状态机关闭
        /// </summary>
        internal virtual void CloseStateMachin()
        {
            mlastState = null;
            mCurrentState = null;
        }



    }

}
