/*
 * Out-of-battery screen. Init hooks the exit button and the rewarded video button to two static
 * events, and subscribers decide what each does.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoBatteryScreenController : BaseMonoBehaviour {

    public delegate void ReturnButtonClickEventHandler();
    /// <summary>
    /// Both events start as empty delegates, so a click with no subscribers does nothing.
    /// </summary>
    public static event ReturnButtonClickEventHandler ExitButtonClickEvent = delegate { };

    public delegate void RewardedVideoButtonClickEventHandler();
    public static event RewardedVideoButtonClickEventHandler RewardedVideoButtonClickEvent = delegate { };

    [SerializeField] Button  exitButton           = default;
    [SerializeField] Button rewardedVideoButton = default;

    public override void Init() {
	base.Init();

	exitButton.onClick.AddListener(() => {
	    ExitButtonClickEvent();
	});
	rewardedVideoButton.onClick.AddListener(() => {
	    RewardedVideoButtonClickEvent();
	});
    }
}
