/*
 * Holds inspector references to every game screen, level screen and shared UI panel. Init
 * initializes them in declaration order: game screens first, then level screens, then components.
 * Each field must be assigned in the inspector for its Init call to work.
 */
using UnityEngine;

public class ViewController : MonoBehaviour
{
    /// <summary>
    /// Header only groups the fields under captions in the inspector and doesn't affect behaviour.
    /// </summary>
    [Header("Game Screens")]
    public InitScreenController initScreenController;
    public NoConnectionScreenController noConnectionScreenController;
    public DroneSelectionScreenController droneSelectionScreenController;
    public StageSelectionScreenController stageSelectionScreenController;
    public IAPMarketScreenController iapMarketScreenController;

    [Header("Level Screens")]
    public LevelScreenController levelScreenController;
    public PauseScreenController pauseScreenController;
    public LevelCompleteScreenController levelCompleteScreenController;
    public NoLifeScreenController noLifeScreenController;
    public NoBatteryScreenController noBatteryScreenController;
    public LevelLoadScreenController levelLoadScreenController;

    [Header("Components")]
    public SettingsPanelController settingsPanelController;
    public LoaderController loaderController;
    public MoreGamesPanelController moreGamesPanelController;
    public PopUpController popUpController;
    public RateUsPanelController rateUsPanelController;
    public CrossPromoPanelController crossPromoPanelController;
    public InputModeSelectionPanelController inputModeSelectionPanelController;

    public void Init()
    {
        // Init has no null checks and runs each controller's Init one after another. If one call
        // throws, the controllers listed after it are not initialized.
        initScreenController.Init();
        noConnectionScreenController.Init();
        droneSelectionScreenController.Init();
        stageSelectionScreenController.Init();
        iapMarketScreenController.Init();

        levelScreenController.Init();
        pauseScreenController.Init();
        levelCompleteScreenController.Init();
        noLifeScreenController.Init();
        noBatteryScreenController.Init();
        levelLoadScreenController.Init();

        settingsPanelController.Init();
        loaderController.Init();
        moreGamesPanelController.Init();
        popUpController.Init();
        rateUsPanelController.Init();
        crossPromoPanelController.Init();
        inputModeSelectionPanelController.Init();
    }
}
