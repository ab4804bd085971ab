/*
 * Each of the four menu buttons raises its own parameterless static event. Because the events are
 * static, every subscriber hears a click from any instance, whichever screen holds it. Listeners
 * attach in Init, so each panel must be initialised once. A button its owner deactivates raises
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu buttons shared by the garage and the stage selection: each only raises its static
/// event.
/// </summary>
public class NavigationPanelController : BaseMonoBehaviour {

    public delegate void SettingsButtonClickEventHandler();
    /// <summary>
    /// The empty default delegate lets the event fire with no subscriber and needs no null check.
    /// </summary>
    public static event SettingsButtonClickEventHandler SettingsButtonClickEvent = delegate { };

    public delegate void RateUsButtonClickEventHandler();
    public static event RateUsButtonClickEventHandler RateUsButtonClickEvent = delegate { };

    public delegate void RewardedVideoButtonClickEventHandler();
    public static event RewardedVideoButtonClickEventHandler RewardedVideoButtonClickEvent = delegate { };

    public delegate void IAPMarketButtonClickEventHandler();
    public static event IAPMarketButtonClickEventHandler IAPMarketButtonClickEvent = delegate { };

    [SerializeField] Button settingsButton      = default;
    [SerializeField] Button rateUsButton        = default;
    [SerializeField] Button rewardedVideoButton = default;
    [SerializeField] Button iapMarketButton     = default;

    public override void Init() {
	base.Init();

	settingsButton.onClick.AddListener(() => {
	    SettingsButtonClickEvent();
	});
	rateUsButton.onClick.AddListener(() => {
	    RateUsButtonClickEvent();
	});
	rewardedVideoButton.onClick.AddListener(() => {
	    RewardedVideoButtonClickEvent();
	});
	iapMarketButton.onClick.AddListener(() => {
	    IAPMarketButtonClickEvent();
	});
    }
}
