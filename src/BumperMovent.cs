/*
 * Drives the body by placing it directly instead of using forces. Each step adds the controller's
 * yaw to the rigidbody's Euler angles, then moves the body along its flattened heading and also by
 * its current velocity through MovePosition.
 */
using UnityEngine;

public class BumperMovent : AMovement {
    /// <summary>
    /// 机器人移动转动时机头朝着的方向
    /// </summary>
    internal override Vector3 TurnOrder {

        get {
            if (controller == null) {
                return Vector3.zero;
            }
            // Only yaw is read, as degrees around world up.
            return Vector3.up * controller.GetRotateY(transform);
        }
    }

    internal override Vector3 MoveOrder {
        get {
            if (controller == null) {
                return Vector3.zero;
            }
            return Vector3.forward * controller.GetMoveThrottle(transform);
        }
    }

    internal override Vector3 GetTurnAccelerate() {
        return Vector3.zero;
    }

    internal override void Init() {
    }

    internal override void UpdateTurn(float deltaTime) {
        // The whole yaw reading is added every step, not scaled by deltaTime, so a 45-degree
        // reading turns 45 degrees in one step.
        var eulerAngles = Rigidbody.rotation.eulerAngles + TurnOrder;
        var rotation = Quaternion.Euler(eulerAngles);
        Rigidbody.MoveRotation(rotation);
    }

    internal override void UpdateVelocity(float deltaTime) {
        // The heading is flattened and normalised, so pitch does not slow it. For example,
        // throttle 1 with a 0.02 s step gives 0.09 units, which is 4.5 units per second.
        Vector3 step = new Vector3(transform.forward.x, 0, transform.forward.z).normalized * deltaTime * 4.5f * MoveOrder.z;
        var to = Rigidbody.position + step;

        // Adding the body's own velocity keeps any existing motion carrying it on top of the
        // driven step.
        to += Rigidbody.velocity * deltaTime;

        Rigidbody.MovePosition(to);
    }
}
