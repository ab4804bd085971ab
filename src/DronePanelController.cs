/*
 * Shows one drone's type, stats and price, and turns its select and buy buttons into static events
 * that carry the drone type. The listeners read droneType at click time, so a click reports the
 * drone from the latest Show. Init must run once before clicks are heard.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one drone: its type and stats, and a select button when the player owns it or a buy
/// button with its price when not.
/// </summary>
public class DronePanelController : BaseMonoBehaviour {

    public delegate void SelectButtonClickEventHandler(DroneType droneType);
    /// <summary>
    /// The empty default delegate lets the event fire with no subscriber.
    /// </summary>
    public static event SelectButtonClickEventHandler SelectButtonClickEvent = delegate { };

    public delegate void BuyButtonClickEventHandler(DroneType droneType);
    public static event BuyButtonClickEventHandler BuyButtonClickEvent = delegate { };

    [SerializeField] Text   droneTypeText = default;
    [SerializeField] Text   statsText     = default;
    [SerializeField] Text   priceText     = default;
    [SerializeField] Button selectButton  = default;
    [SerializeField] Button buyButton     = default;

    /// <summary>
    /// This is the first DroneType, Quadcopter, until Show sets it.
    /// </summary>
    DroneType droneType = default;

    public override void Init() {
	base.Init();

	selectButton.onClick.AddListener(() => {
	    SelectButtonClickEvent(droneType);
	});
	buyButton.onClick.AddListener(() => {
	    BuyButtonClickEvent(droneType);
	});
    }

    public void Show(DroneData droneData, CatalogItem drone, bool isOwned) {
	base.Show();

	droneType          = droneData.type;
	droneTypeText.text = droneData.type.ToString().ToUpper();
	statsText.text     = $"SPEED {droneData.speed}  ACCELERATION {droneData.acceleration}  HANDLING {droneData.handling}  MASS {droneData.mass}";
	priceText.text     = drone.price.value.ToString();

	// Exactly one of the two buttons is active.
	selectButton.gameObject.SetActive(isOwned);
	buyButton.gameObject.SetActive(!isOwned);
    }
}
