/*
 * Hosts the in-level HUD. Init sets up the countdown, play, input and rewarded video panels and
 * hooks the pause button to a static event. Show(level) binds the play data with the input
 * controls hidden, and ShowInputPanel later reveals the input controls and the pause button
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScreenController : BaseMonoBehaviour {

    public delegate void          PauseButtonClickEventHandler();
    public static event           PauseButtonClickEventHandler PauseButtonClickEvent = delegate { };

    [Header("LevelScreenController")]
    [SerializeField] CountdownPanelController    countdownPanelController    = default;
    [SerializeField] PlayPanelController         playPanelController         = default;
    [SerializeField] InputPanelsController       inputPanelsController       = default;
    [SerializeField] RewardedVideoButtonsController rewardedVideoButtonsController = default;
    [SerializeField] Button                      pauseButton                 = default;

    public override void Init() {
	base.Init();

	countdownPanelController.Init();
	playPanelController.Init();
	inputPanelsController.Init();
	rewardedVideoButtonsController.Init();
	pauseButton.onClick.AddListener(() => {
	    PauseButtonClickEvent();
	});
    }
    public override void Show() {
	// Showing only when inactive means repeated calls, including the one from Show(level), skip
	// base.Show while the screen is already up.
	if (!gameObject.activeInHierarchy) {
	    base.Show();
	}
    }

    public void Show(Level level) {
	Show();
	playPanelController.Show(level.play);
	rewardedVideoButtonsController.Show(level.play);
	HideInputPanels();
    }
    public override void Hide() {
	base.Hide();

	HideInputPanels();
	countdownPanelController.Hide();
    }

    public void ShowCountdownPanel(int count) => countdownPanelController.Show(count);

    public void ShowInputPanel(PlayerData playerData) {
	inputPanelsController.Show(playerData.settingsData);
	// The button's parent is toggled, so its whole container appears and disappears with the input
	// panels.
	pauseButton.transform.parent.gameObject.SetActive(true);
    }
    public void HideInputPanels() {
	inputPanelsController.Hide();
	pauseButton.transform.parent.gameObject.SetActive(false);
    }
}
