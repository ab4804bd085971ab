/*
 * Takes the first two input values from device tilt and the last two from the right joystick, and
 * writes them to InputSystem.inputData every frame.
 */
using UnityEngine;

public class TiltInputPanelController : BaseMonoBehaviour {

    const float LEFT_X_AXIS_RATIO =  0.15f;
    const float LEFT_Y_AXIS_RATIO =  0.4f;

    [Header("TiltPanelController")]
    [SerializeField] JoystickController rightJoystickController  = default;

    float gyroscopeAngle = default;

    void Update() {
	InputSystem.inputData.Set(
	    Input.acceleration.normalized.x != 0f ? -Input.acceleration.normalized.x.Map(-LEFT_X_AXIS_RATIO, -1f, LEFT_X_AXIS_RATIO, 1f) : 0f,
	    Input.acceleration.normalized.y != 0f ? -Input.acceleration.normalized.y.Map(gyroscopeAngle + LEFT_Y_AXIS_RATIO, -0.99f, gyroscopeAngle - LEFT_Y_AXIS_RATIO, 0.99f) : 0f,
	    rightJoystickController.xAxis,
	    rightJoystickController.yAxis
	);
    }
}
