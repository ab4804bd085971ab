/*
 * Sets up the garage's panels in Init, then shows a drone in two steps. The three-argument Show
 * stores the catalog and player and fills the coins panel. The one-argument Show, which can be
 * called again to show other drones, reads both to find out whether the player owns the drone,
 * then hands the drone's data and catalog entry to the drone panel.
 */
using UnityEngine;

/// <summary>
/// The garage: the current drone, browsing, the player's coins and the menu buttons.
/// </summary>
public class DroneSelectionScreenController : BaseMonoBehaviour {

    [SerializeField] DronePanelController          dronePanelController          = default;
    [SerializeField] NavigationPanelController     navigationPanelController     = default;
    [SerializeField] DroneSelectionPanelController droneSelectionPanelController = default;
    [SerializeField] PlayerPanelController         playerPanelController         = default;
    public DroneUnlockedPanelController            droneUnlockedPanelController;

    Catalog catalog = default;
    Player  player  = default;

    public override void Init() {
	base.Init();

	dronePanelController.Init();
	navigationPanelController.Init();
	droneSelectionPanelController.Init();
	playerPanelController.Init();
	droneUnlockedPanelController.Init();
    }

    /// <summary>
    /// Keeps the catalog and player for the drones shown afterwards.
    /// </summary>
    public void Show(DroneData droneData, Catalog catalog, Player player) {
	this.catalog = catalog;
	this.player  = player;

	playerPanelController.Show(player);
	Show(droneData);
    }

    /// <summary>
    /// Needs the three-argument Show to have run first, since it reads player and catalog.
    /// </summary>
    public void Show(DroneData droneData) {
	Show();
	navigationPanelController.Show();
	droneSelectionPanelController.Show();

	bool isOwned = player.inventory.GetDroneByType(droneData.type) != null;
	dronePanelController.Show(droneData, catalog.GetDrone(droneData.type), isOwned);
    }
}
