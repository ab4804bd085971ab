/*
 * Pause menu whose Init connects the continue, input mode, settings and exit buttons to four
 * matching static events. The screen itself keeps no state and leaves each action to subscribers.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScreenController : BaseMonoBehaviour {

    public delegate void ContinueButtonClickEventHandler();
    /// <summary>
    /// Each event starts as an empty delegate, so it is never null and a click with no subscribers
    /// does nothing. Because the events are static, subscribers hear clicks from any instance.
    /// </summary>
    public static event ContinueButtonClickEventHandler ContinueButtonClickEvent = delegate { };

    public delegate void InputModeButtonClickEventHandler();
    public static event InputModeButtonClickEventHandler  InputModeButtonClickEvent = delegate { };

    public delegate void SettingsButtonClickEventHandler();
    public static event SettingsButtonClickEventHandler SettingsButtonClickEvent = delegate { };

    public delegate void ExitButtonClickEventHandler();
    public static event ExitButtonClickEventHandler ExitButtonClickEvent = delegate { };

    [Header("PauseScreenController")]
    [SerializeField] Button continueButton  = default;
    [SerializeField] Button inputModeButton = default;
    [SerializeField] Button settingsButton  = default;
    [SerializeField] Button exitButton      = default;

    public override void Init() {
	base.Init();

	continueButton.onClick.AddListener(() => {
	    ContinueButtonClickEvent();
	});
	inputModeButton.onClick.AddListener(() => {
	    InputModeButtonClickEvent();
	});
	settingsButton.onClick.AddListener(() => {
	    SettingsButtonClickEvent();
	});
	exitButton.onClick.AddListener(() => {
	    ExitButtonClickEvent();
	});
    }
}
