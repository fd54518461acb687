using StateMachines;
using UnityEngine;

namespace StateMachines.game
{
    /// <summary>
    /// The match is on: the player steers with the joystick, the rivals with their AI, until the
    /// game reports its end.
    /// </summary>
    class State_Doing : AState
    {
        UI_Doing ui;

        public State_Doing() { }

        public override IState NextState
        {
            get
            {
                return new State_Result();
            }
        }

        public override void ExitState()
        {
            ui.Exit();
            UIManager.Instance.CloseUI("UI_Doing");
        }

        public override void UpdateState(float deltaTime)
        {

        }

        internal override void InitState()
        {
            ui = (UI_Doing)UIManager.Instance.GetUI("UI_Doing");
            ui.Init(null);
            foreach (var role in Game.Instance.allRoles)
            {
                role.Movent.controller = role.GetComponent<AIController>();
            }
            Game.Instance.currentPlayer.Movent.controller = ui.GetComponentInChildren<Joystick>();
            Game.Instance.IsGameStart = true;
            Game.Instance.SetGameOverCallBack(GoNext);
        }

        void GoNext()
        {
            stateMachine.ChangeState(this);
        }
    }
}
