/*
 * Turns the left and right buttons into one static event carrying a Direction. Listeners are
 * attached in Init, so it must run once before clicks are heard, and each further Init adds
 * another listener per button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Left and right buttons for browsing the drones in the garage.
/// </summary>
public class DroneSelectionPanelController : BaseMonoBehaviour {

    public delegate void DroneSelectionButtonClickEventHandler(Direction direction);
    public static event DroneSelectionButtonClickEventHandler DroneSelectionButtonClickEvent = delegate { };

    [SerializeField] Button leftButton  = default;
    [SerializeField] Button rightButton = default;

    public override void Init() {
	base.Init();

	leftButton.onClick.AddListener(() => {
	    DroneSelectionButtonClickEvent(Direction.Left);
	});
	rightButton.onClick.AddListener(() => {
	    DroneSelectionButtonClickEvent(Direction.Right);
	});
    }
}
