/*
 * Turns mouse input into directions for ADirectionController. Every frame the move direction is
 * the camera's flattened forward. While the left button is held, the drag offset from the press
 * point becomes the turn direction on that same plane. When the button is released or not pressed,
 * the turn is cleared, so the rotate values read 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : ADirectionController {

    void Start() {
        ImageFit();
    }

    void Update() {
        JoystickControll();
    }

    private Vector2 start_pos;
    void JoystickControll() {
        Vector3 cameraRight = Camera.main.transform.right;//空间的右方向
        // Crossing camera right with world up gives a horizontal forward. For example, right
        // (1,0,0) gives (0,0,1).
        Vector3 moveDirection = Vector3.Cross(cameraRight, Vector3.up).normalized;//运动的方向

        if (Input.GetKeyDown(KeyCode.Mouse0)) {//获得按住时的鼠标位置
            start_pos = Input.mousePosition;
        }

        if (Input.GetKey(KeyCode.Mouse0)) {//按住鼠标
            Vector2 to = Input.mousePosition;
            Vector2 offset = to - start_pos;
            // Screen up maps to forward and screen right to camera right. For example, a drag of
            // 30 px right and 40 px up gives 40·forward + 30·right. Only the direction matters to
            // the rotate getters.
            Vector3 turnDirection = moveDirection * offset.y + cameraRight * offset.x;
            moveOrder_WorldDirection= moveDirection;
            turnOrder_WorldDirection = turnDirection;

        } else {
            moveOrder_WorldDirection = moveDirection;
            turnOrder_WorldDirection = Vector3.zero;
        }

        // On the release frame the else branch has already cleared the turn. This step also resets
        // the press point.
        if (Input.GetKeyUp(KeyCode.Mouse0)) {//没有按住鼠标
            start_pos = Vector2.zero;//按住时的鼠标位置清零
            moveOrder_WorldDirection = moveDirection;
            turnOrder_WorldDirection = Vector3.zero;
        }
    }

    void OnDisable() {
        // Clearing both fields makes the getters report no motion and no turn while the component
        // is disabled.
        moveOrder_WorldDirection = Vector3.zero;
        turnOrder_WorldDirection = Vector3.zero;
    }

    public void Exit() {
    }

    void ImageFit() {

    }

}
