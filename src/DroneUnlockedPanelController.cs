using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player that a drone has been unlocked.
/// </summary>
public class DroneUnlockedPanelController : BaseMonoBehaviour {

    [SerializeField] Text   messageText = default;
    [SerializeField] Button closeButton = default;

    public override void Init() {
	base.Init();

	closeButton.onClick.AddListener(Hide);
    }

    public void Show(CatalogItem drone) {
	base.Show();

	messageText.text = drone.displayName.ToUpper() + " UNLOCKED!";
    }
}
