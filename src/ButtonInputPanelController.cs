/*
 * Each frame, combines the right on-screen joystick and four directional buttons into one input
 * sample and writes it to InputSystem.inputData, the same shared store the joystick and tilt
 * panels write to.
 */
using UnityEngine;

public class ButtonInputPanelController : BaseMonoBehaviour {

    [Header("JoystickInputPanelController")]
    [SerializeField] JoystickController rightJoystickController = default;
    [SerializeField] ButtonController   upButtonController      = default;
    [SerializeField] ButtonController   downButtonController    = default;
    [SerializeField] ButtonController   leftButtonController    = default;
    [SerializeField] ButtonController   rightButtonController   = default;

    void Update() {
	// Opposing buttons are subtracted: if right gives 1 and left gives 0 the value is 1, and equal
	// values cancel to 0.
	InputSystem.inputData.Set(
	    rightJoystickController.xAxis,
	    rightJoystickController.yAxis,
	    rightButtonController.inputValue - leftButtonController.inputValue,
	    upButtonController.inputValue - downButtonController.inputValue
	);
    }
}
