/*
 * Groups the joystick, button and tilt input panels. Init initializes all three, and Show hides
 * all three before showing the joystick panel with the player's input mode.
 */
using UnityEngine;

public class InputPanelsController : BaseMonoBehaviour {

    [SerializeField] JoystickInputPanelController joystickInputPanelController = default;
    [SerializeField] ButtonInputPanelController   buttonInputPanelController   = default;
    [SerializeField] TiltInputPanelController     tiltInputPanelController     = default;

    public override void Init() {
	joystickInputPanelController.Init();
	buttonInputPanelController.Init();
	tiltInputPanelController.Init();
    }
    public void Show(SettingsData settingsData) {
	// Hiding first means no panel shown earlier stays up next to the joystick panel.
	Hide();
	joystickInputPanelController.Show(settingsData.inputMode);
    }
    public override void Hide() {
	joystickInputPanelController.Hide();
	buttonInputPanelController.Hide();
	tiltInputPanelController.Hide();
    }
}
