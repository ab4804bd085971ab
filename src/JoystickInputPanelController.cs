/*
 * Copies the two on-screen joysticks into InputSystem.inputData every frame, routing the stick
 * axes by the input mode that Show stores.
 */
using UnityEngine;

public class JoystickInputPanelController : BaseMonoBehaviour {

    [Header("JoystickInputPanelController")]
    [SerializeField] JoystickController leftJoystickController  = default;
    [SerializeField] JoystickController rightJoystickController = default;

    InputMode inputMode = default;

    void Update() {
	// Mode 1 sends left Y, right X, right Y, left X. Mode 2 swaps the two Y axes. Mode 3 sends
	// both left axes first, then both right axes. Any other mode writes nothing.
	switch (inputMode) {
	    case InputMode.Mode_01:
		InputSystem.inputData.Set(leftJoystickController.yAxis, rightJoystickController.xAxis, rightJoystickController.yAxis, leftJoystickController.xAxis);
		break;
	    case InputMode.Mode_02:
		InputSystem.inputData.Set(rightJoystickController.yAxis, rightJoystickController.xAxis, leftJoystickController.yAxis, leftJoystickController.xAxis);
		break;
	    case InputMode.Mode_03:
		InputSystem.inputData.Set(leftJoystickController.yAxis, leftJoystickController.xAxis, rightJoystickController.yAxis, rightJoystickController.xAxis);
		break;
	}
    }

    public void Show(InputMode inputMode) {
	base.Show();

	this.inputMode = inputMode;
    }
}
