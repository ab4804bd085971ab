/*
 * Displays a drone's height, vertical speed and horizontal speed. Show stores the data object and
 * Update re-reads it every frame, so the labels follow later changes to that same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DroneStatsPanelController : BaseMonoBehaviour {

    const float    KM_TO_MILES_RATIO = 0.621371f;

    [SerializeField] Text                 heightValueText        = default;
    [SerializeField] Text                 verticalSpeedValueText = default;
    [SerializeField] Text                 horizontalSpeedValueText = default;
    DroneStatsData droneStatsData  = default;

    void Update() {
	// Until Show supplies data, the labels are left untouched.
	if (droneStatsData == null) {
	    return;
	}

	ShowDroneStats();
    }

    public void Show(DroneStatsData droneStatsData) {
	base.Show();

	this.droneStatsData = droneStatsData;
    }

    void ShowDroneStats() {
	// "f1" keeps one decimal, so 12.345 shows as 12.3.
	heightValueText.text        = droneStatsData.height.ToString("f1");
	verticalSpeedValueText.text = droneStatsData.verticalSpeed.ToString("f1");
	horizontalSpeedValueText.text = droneStatsData.horizontalSpeed.ToString("f1");
    }
    string FormatMagnitude(float kilometers) => (kilometers * KM_TO_MILES_RATIO).ToString("f1");
}
