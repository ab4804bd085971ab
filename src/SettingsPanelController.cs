/*
 * Toggles three settings held in the shared Config.settingsData and shows them as uppercase
 * labels. Each button flips one value, then OnChanged reapplies audio through AudioSystem,
 * refreshes the labels and calls the callback. The parameterless Init wires the buttons, while
 * Init(Action) only replaces the callback, so both are needed for an owner to hear changes.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches music, effects and the flight camera in Config.settingsData; each change is applied
/// and reported through the callback given to Init.
/// </summary>
public class SettingsPanelController : BaseMonoBehaviour {

    [SerializeField] Text   musicText    = default;
    [SerializeField] Text   sfxsText     = default;
    [SerializeField] Text   cameraText   = default;
    [SerializeField] Button musicButton  = default;
    [SerializeField] Button sfxsButton   = default;
    [SerializeField] Button cameraButton = default;
    [SerializeField] Button closeButton  = default;

    /// <summary>
    /// The empty default keeps OnChanged callable before Init(Action) supplies a callback.
    /// </summary>
    Action onChanged = delegate { };

    public override void Init() {
	base.Init();

	musicButton.onClick.AddListener(() => {
	    Config.settingsData.musicMode = Switch(Config.settingsData.musicMode);
	    OnChanged();
	});
	sfxsButton.onClick.AddListener(() => {
	    Config.settingsData.sfxsMode = Switch(Config.settingsData.sfxsMode);
	    OnChanged();
	});
	cameraButton.onClick.AddListener(() => {
	    // Setup and Static also switch to FirstPerson, so the button cycles only the two flight
	    // views.
	    Config.settingsData.cameraMode = Config.settingsData.cameraMode == CameraMode.FirstPerson ? CameraMode.ThirdPerson : CameraMode.FirstPerson;
	    OnChanged();
	});
	closeButton.onClick.AddListener(Hide);
    }

    public void Init(Action onChanged) {
	this.onChanged = onChanged;
    }

    public override void Show() {
	base.Show();

	ShowSettings();
    }

    void OnChanged() {
	// Audio is reapplied before the callback runs, so a listener already hears the new modes.
	AudioSystem.Instance.Init(Config.settingsData);
	ShowSettings();
	onChanged();
    }

    void ShowSettings() {
	musicText.text  = "MUSIC " + Config.settingsData.musicMode.ToString().ToUpper();
	sfxsText.text   = "EFFECTS " + Config.settingsData.sfxsMode.ToString().ToUpper();
	cameraText.text = "CAMERA " + Config.settingsData.cameraMode.ToString().ToUpper();
    }

    /// <summary>
    /// Returns the opposite mode: On becomes Off, Off becomes On.
    /// </summary>
    AudioMode Switch(AudioMode audioMode) => audioMode == AudioMode.On ? AudioMode.Off : AudioMode.On;
}
