/*
 * Builds the stage selection screen from its child panels. Init sets up every stage panel, the
 * navigation panel and the player panel, and it hooks the return button to ReturnButtonClickEvent.
 * Show(player) then shows each of them, and only the player panel receives the player. A picked
 * stage is reported through StagePanelController's own static event, not through this class. Each
 * call to Init adds another click listener, so calling it twice makes one click raise the event
 * twice.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage selection: one panel a stage, the player's coins, the menu buttons and a return
/// button.
/// </summary>
public class StageSelectionScreenController : BaseMonoBehaviour {

    public delegate void ReturnButtonClickEventHandler();
    /// <summary>
    /// The empty delegate lets the button raise the event with no subscribers without a null check.
    /// </summary>
    public static event ReturnButtonClickEventHandler ReturnButtonClickEvent = delegate { };

    [SerializeField] List<StagePanelController> stagePanelControllers     = default;
    [SerializeField] NavigationPanelController  navigationPanelController = default;
    [SerializeField] PlayerPanelController      playerPanelController     = default;
    [SerializeField] Button                     returnButton              = default;

    public override void Init() {
	base.Init();

	stagePanelControllers.ForEach(stagePanelController => stagePanelController.Init());
	navigationPanelController.Init();
	playerPanelController.Init();
	returnButton.onClick.AddListener(() => {
	    ReturnButtonClickEvent();
	});
    }

    public void Show(Player player) {
	base.Show();

	stagePanelControllers.ForEach(stagePanelController => stagePanelController.Show());
	navigationPanelController.Show();
	playerPanelController.Show(player);
    }
}
