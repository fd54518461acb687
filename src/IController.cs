/*
 * Input contract: movement and rotation values per axis, each read for a given executor transform,
 * plus a boost flag.
 */
using UnityEngine;

public interface IController
{
    float GetMoveVertical(Transform executor);
    float GetMoveHorizontal(Transform executor);
    float GetMoveThrottle(Transform executor);
    float GetRotateX(Transform executor);
    float GetRotateY(Transform executor);
    float GetRotateZ(Transform executor);
    bool UseBoost();
}
