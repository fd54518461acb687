/*
 * Base for states: EnterState stores the owning machine and then runs InitState. The two-argument
 * form first keeps the previous state. NextState supplies the state that ChangeState moves to.
 */
namespace StateMachines
{
    abstract class AState : IState
    {
        AState lastState;

        protected StateMachine stateMachine;

        public abstract IState NextState
        {
            get;
        }

        public void EnterState(StateMachine stateMachine)
        {
            this.stateMachine = stateMachine;
            InitState();
        }

        public void EnterState(IState lastState, StateMachine stateMachine)
        {
            this.lastState = (AState)lastState;
            EnterState( stateMachine);
        }

        internal abstract void InitState();
        public abstract void ExitState();
        public abstract void UpdateState(float deltaTime);
    }
}
