/*
 * Turns world-space move and turn directions, which subclasses write into the two protected
 * fields, into control values measured in the executor's local frame. Move values are the local x
 * and y parts of the move direction, and throttle is always 1. Each rotate value is a signed angle
 * between a local axis and the turn direction projected onto one local plane. X and Z are divided
 * by 90, but Y stays in degrees. A zero turn direction makes every rotate call return 0.
 */
using UnityEngine;

public abstract class ADirectionController : MonoBehaviour, IController {
    protected Vector3 turnOrder_WorldDirection = Vector3.zero, moveOrder_WorldDirection = Vector3.zero;
    internal bool boosting;
    public float GetMoveHorizontal(Transform executor) {
        return executor.InverseTransformDirection(moveOrder_WorldDirection).x;
    }

    public float GetMoveThrottle(Transform executor) {
        return 1;
    }

    public float GetMoveVertical(Transform executor) {
        return executor.InverseTransformDirection(moveOrder_WorldDirection).y;
    }

    /// <summary>
    /// Projects onto the local y-z plane and measures from forward. For example, local (0,1,1)
    /// gives 45 degrees with sign +1, which returns 0.5. A direction straight behind gives 180/90 =
    /// 2.
    /// </summary>
    public float GetRotateX(Transform executor) {
        if (turnOrder_WorldDirection.sqrMagnitude > 0) {
            Vector3 turnOrder_Direction = executor.InverseTransformDirection(turnOrder_WorldDirection);
            var angle = Vector3.Angle(Vector3.forward, new Vector3(0, turnOrder_Direction.y, turnOrder_Direction.z));
            return Mathf.Sign(turnOrder_Direction.y) * angle / 90;
        }
        return 0;
    }

    public float GetRotateY(Transform executor) {
        if (turnOrder_WorldDirection.sqrMagnitude > 0) {
            Vector3 turnOrder_Direction = executor.InverseTransformDirection(turnOrder_WorldDirection);
            var angle = Vector3.Angle(Vector3.forward, new Vector3(turnOrder_Direction.x, 0, turnOrder_Direction.z));
            // This one is left in degrees, not divided by 90. For example, local (1,0,1) gives
            // +45. Straight behind has x = 0, so Mathf.Sign returns +1 and the result is +180.
            return Mathf.Sign(turnOrder_Direction.x) * angle;
        }
        return 0;
    }

    public float GetRotateZ(Transform executor) {
        if (turnOrder_WorldDirection.sqrMagnitude > 0) {
            Vector3 turnOrder_Direction = executor.InverseTransformDirection(turnOrder_WorldDirection);
            // Projects onto the local x-y plane and measures from local up instead of forward.
            var angle = Vector3.Angle(Vector3.up, new Vector3(turnOrder_Direction.x, turnOrder_Direction.y, 0));
            return Mathf.Sign(turnOrder_Direction.x) * angle / 90;
        }
        return 0;
    }

    public bool UseBoost() {
        return boosting;
    }
}
