/*
 * Top-level state machine for the game. On Awake it loads configuration, creates the shared Game
 * model, initialises the view and level controllers and then enters the init state. Each
 * To...State method only wraps the inherited generic ChangeState, so screens and states can switch
 * states without naming the state types. The states read game, viewController and levelController
 * from this component.
 */
using UnityEngine;

using Facebook.Unity;

public class GameController : StateMachine {
    public ConfigData configData;

    public ViewController viewController;
    public LevelController levelController;

    public Game game;


    /// <summary>
    /// Order matters: Config and game must exist before the controllers are initialised and before
    /// any state's Awake caches references to them.
    /// </summary>
    private void Awake () {
        Application.targetFrameRate = 30;

        Config.Init (configData);

        game = new Game ();

        viewController.Init ();
        levelController.Init ();

        ToInitState ();
    }

    /// <summary>
    /// Reports an app activation to the Facebook SDK only on resume, when pauseStatus is false, and
    /// only once the SDK has been initialised.
    /// </summary>
    private void OnApplicationPause (bool pauseStatus) {
        if (!pauseStatus) {
            if (FB.IsInitialized) {
                FB.ActivateApp ();
            }
        }
    }

    public void ToPreviousState () {
        PreviousState ();
    }

    public void ToInitState () {
        ChangeState<GameStates.InitState> ();
    }

    public void ToNoConnectionState () {
        ChangeState<GameStates.NoConnectionState> ();
    }

    public void ToDataInitState () {
        ChangeState<GameStates.DataInitState> ();
    }

    public void ToDroneSelectionState () {
        ChangeState<GameStates.DroneSelectionState> ();
    }

    public void ToStageSelectionState () {
        ChangeState<GameStates.StageSelectionState> ();
    }

    public void ToIAPMarketState () {
        ChangeState<GameStates.IAPMarketState> ();
    }

    public void ToLevelLoadState () {
        ChangeState<GameStates.LevelLoadState> ();
    }

    public void ToLevelStartState () {
        ChangeState<GameStates.LevelStartState> ();
    }

    public void ToLevelState () {
        ChangeState<GameStates.LevelState> ();
    }

    public void ToPauseState () {
        ChangeState<GameStates.PauseState> ();
    }

    public void ToTryAgainState () {
        ChangeState<GameStates.TryAgainState> ();
    }

    public void ToContinueState () {
        ChangeState<GameStates.ContinueState> ();
    }

    public void ToLevelCompleteState () {
        ChangeState<GameStates.LevelCompleteState> ();
    }

    public void ToNoLifeState () {
        ChangeState<GameStates.NoLifeState> ();
    }

    public void ToNoBatteryState () {
        ChangeState<GameStates.NoBatteryState> ();
    }
}
