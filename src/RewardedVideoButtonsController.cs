/*
 * Every frame, shows or hides the extra life and extra battery rewarded video buttons based on the
 * Play data passed to Show, and raises a static event when either button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardedVideoButtonsController : BaseMonoBehaviour {

    public delegate void                           ExtraLifeRewardedVideoButtonEventHandler();
    public static event                            ExtraLifeRewardedVideoButtonEventHandler ExtraLifeRewardedVideoButtonEvent = delegate { };

    public delegate void                           ExtraBatteryRewardedVideoButtonEventHandler();
    public static event                            ExtraBatteryRewardedVideoButtonEventHandler ExtraBatteryRewardedVideoButtonEvent = delegate { };

    [SerializeField] Button extraLifeRewardedVideoButton    = default;
    [SerializeField] Button extraBatteryRewardedVideoButton = default;

    Play play = default;

    void Update() {
	// Until Show passes a Play, the buttons keep their current state.
	if (play == null) {
	    return;
	}

	ShowExtraLifeRewardedVideoButton(play.lives);
	ShowExtraBatteryRewardedVideoButton(play.battery);
    }

    public override void Init() {
	base.Init();

	extraLifeRewardedVideoButton.onClick.AddListener(() => {
	    ExtraLifeRewardedVideoButtonEvent();
	});
	extraBatteryRewardedVideoButton.onClick.AddListener(() => {
	    ExtraBatteryRewardedVideoButtonEvent();
	});
    }
    public void Show(Play play) {
	if (!gameObject.activeInHierarchy) {
	    base.Show();
	}

	this.play = play;
    }

    /// <summary>
    /// With livesForRewardedVideo at 1, one life or fewer shows the button and two hides it. The
    /// battery check uses the same threshold that recolors PlayPanelController's gauge.
    /// </summary>
    void ShowExtraLifeRewardedVideoButton(Stat lives) => extraLifeRewardedVideoButton.gameObject.SetActive(lives.value <= Config.rulesData.livesForRewardedVideo);
    void ShowExtraBatteryRewardedVideoButton(Stat battery) => extraBatteryRewardedVideoButton.gameObject.SetActive(battery.CurrentPercentage <= Config.rulesData.batteryPercentageForRewardedVideo);
}
