using StateMachines;
using UnityEngine;

/// <summary>
/// A rival's mind: it patrols the arena's safe points, and fights whoever bumped it for a while.
/// </summary>
class AIStateMachine : StateMachine
{
    internal AIController controller;

    /// <summary>
    /// The role this rival goes after; set when it is bumped, cleared when the fight ends.
    /// </summary>
    internal AGameRole CurrentFightTarget;

    public AIStateMachine(AIController controller)
    {
        this.controller = controller;
        StartStateMachine(new State_Patrol());
    }
}

/// <summary>
/// Heads for a random safe point, and for another once it is reached; a fight target ends it.
/// </summary>
class State_Patrol : AState
{
    /// <summary>
    /// How near a safe point counts as reached.
    /// </summary>
    const float ArriveDistance = 1f;

    AIStateMachine ai;

    public override IState NextState
    {
        get
        {
            return new State_Fight();
        }
    }

    public override void ExitState()
    {

    }

    public override void UpdateState(float deltaTime)
    {
        if (ai.CurrentFightTarget)
        {
            stateMachine.ChangeState(this);
            return;
        }
        Vector3 offset = ai.controller.TargetPos - ai.controller.transform.position;
        offset.y = 0;
        if (offset.magnitude < ArriveDistance)
        {
            NextSafePoint();
        }
    }

    internal override void InitState()
    {
        ai = (AIStateMachine)stateMachine;
        NextSafePoint();
    }

    void NextSafePoint()
    {
        var safePos = LocalSceneManager.Instance.CurrentScene.GetSafePos();
        ai.controller.TargetPos = safePos[Random.Range(0, safePos.Count)].position;
    }
}

/// <summary>
/// Follows the fight target for a random time between Min_FightTime and Max_FightTime, or until it
/// is gone, then clears it and patrols again.
/// </summary>
class State_Fight : AState
{
    AIStateMachine ai;

    float fightTime;

    public override IState NextState
    {
        get
        {
            return new State_Patrol();
        }
    }

    public override void ExitState()
    {
        ai.CurrentFightTarget = null;
    }

    public override void UpdateState(float deltaTime)
    {
        fightTime -= deltaTime;
        AGameRole target = ai.CurrentFightTarget;
        if (fightTime <= 0 || !target || !target.gameObject.activeSelf)
        {
            stateMachine.ChangeState(this);
            return;
        }
        ai.controller.TargetPos = target.transform.position;
    }

    internal override void InitState()
    {
        ai = (AIStateMachine)stateMachine;
        fightTime = Random.Range(GameDefine.Min_FightTime, GameDefine.Max_FightTime);
    }
}
