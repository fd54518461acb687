/*
 * Steers an AI role by easing an intermediate point, currentGoTo, toward TargetPos each frame.
 * Only the yaw needed to face that point is reported: the other axes are 0, throttle is 1 and
 * boost is always on. Init must create the state machine before Update advances anything.
 * OnDisable closes the machine and drops it.
 */
using UnityEngine;

public class AIController : MonoBehaviour, IController {
    private Vector3 targetPos;
    /// <summary>
    /// 当前走到的位置，为了让跳转到其他的层级时让走一个弧度缓慢转到
    /// </summary>
    private Vector3 currentGoTo;
    private float changeDelta = 0;//下一层级与初始层级的差值

    public Vector3 TargetPos {
        get {
            return targetPos;
        }

        set {
            // The gap from currentGoTo to the new target is recorded only when the target really
            // changes. MoveTowards in Update then closes that gap at changeDelta/0.3 units per
            // second, so any jump takes about 0.3 seconds. For example, a 6-unit gap moves at 20
            // units per second.
            if ((targetPos - value).sqrMagnitude > 0) {
                changeDelta = (value - currentGoTo).magnitude;
            }
            targetPos = value;
        }
    }

    private bool isArriveTarget;
    AIStateMachine aiStateMachine;
    private AGameRole role;
    private AGameRole Role {
        get {
            if (role == null) {
                role = GetComponent<AGameRole>();
            }
            return role;
        }
    }

    internal void OnEnemyChange(AGameRole target) {
        // Takes the new enemy only while no fight target is set, using Unity's object test, which
        // is false for null or destroyed objects.
        if (!aiStateMachine.CurrentFightTarget) {
            aiStateMachine.CurrentFightTarget = target;
        }
    }

    void OnDisable() {
        // The machine is used here without a null check, so Init must have run before the
        // component is disabled.
        aiStateMachine.CloseStateMachin();
        aiStateMachine = null;
    }

    public void Init() {
        aiStateMachine = new AIStateMachine(this);
    }

    void Update() {
        if (aiStateMachine != null) {
            aiStateMachine.Update(Time.deltaTime);
            currentGoTo = Vector3.MoveTowards(currentGoTo, TargetPos, changeDelta * Time.deltaTime / 0.3f);

        }
        Debug.DrawLine(transform.position, TargetPos, Color.red);
    }

    public float GetMoveHorizontal(Transform executor) {
        return 0;
    }

    public float GetMoveThrottle(Transform executor) {
        return 1;
    }

    public float GetMoveVertical(Transform executor) {
        return 0;
    }

    public float GetRotateX(Transform executor) {
        return 0;
    }

    public float GetRotateY(Transform executor) {
        // Measured toward the eased point, not the target itself, so turns toward a new target are
        // spread over about 0.3 seconds.
        Vector3 localPos = executor.InverseTransformPoint(currentGoTo);
        var angleY = Vector3.Angle(Vector3.forward, new Vector3(localPos.x, 0, localPos.z));
        // Signed yaw in degrees: positive when the point is to the local right, and up to 180 when
        // it is behind.
        return Mathf.Sign(localPos.x) * angleY;

    }

    public float GetRotateZ(Transform executor) {
        return 0;
    }

    public bool UseBoost() {
        return true;
    }
}
