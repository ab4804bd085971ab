/*
 * Common base for every game state. It caches the GameController on the same GameObject, that
 * controller's view and level controllers, the shared Game model and each screen and panel
 * controller exposed by ViewController. Subclasses then use these fields directly. Enter and Exit
 * only forward to State, so derived states override them and call base first.
 */
using UnityEngine;

#pragma warning disable 649

namespace GameStates {
	public class BaseState : State {
		/// <summary>
		/// Sets both the first digit shown and the number of one-second steps in the countdown that
		/// ContinueState runs before resuming play.
		/// </summary>
		protected const int TOTAL_COUNT = 3;


		[Header ("Game Screens")]
		protected InitScreenController initScreenController;
		protected NoConnectionScreenController noConnectionScreenController;
		protected DroneSelectionScreenController droneSelectionScreenController;
		protected StageSelectionScreenController stageSelectionScreenController;
		protected IAPMarketScreenController iapMarketScreenController;


		[Header ("Level Screens")]
		protected LevelScreenController levelScreenController;
		protected LevelCompleteScreenController levelCompleteScreenController;
		protected NoLifeScreenController noLifeScreenController;
		protected NoBatteryScreenController noBatteryScreenController;
		protected PauseScreenController pauseScreenController;
		protected LevelLoadScreenController levelLoadScreenController;


		[Header ("Components")]
		protected SettingsPanelController settingsPanelController;
		protected MoreGamesPanelController moreGamesPanelController;
		protected LoaderController loaderController;
		protected PopUpController popUpController;
		protected RateUsPanelController rateUsPanelController;
		protected CrossPromoPanelController crossPromoPanelController;
		protected InputModeSelectionPanelController inputModeSelectionPanelController;

		protected GameController gameController;
		protected ViewController viewController;
		protected LevelController levelController;

		protected Game game;


		/// <summary>
		/// Needs a GameController component on the same GameObject. It also needs
		/// GameController.Awake to have already created game and assigned viewController.
		/// References are copied once here, so an object that ViewController or GameController
		/// replaces later is not seen by the state.
		/// </summary>
		private void Awake () {
			gameController = GetComponent<GameController> ();
			viewController = gameController.viewController;
			
			levelController = gameController.levelController;
			game = gameController.game;

			initScreenController = viewController.initScreenController;
			noConnectionScreenController = viewController.noConnectionScreenController;
			droneSelectionScreenController = viewController.droneSelectionScreenController;
			stageSelectionScreenController = viewController.stageSelectionScreenController;
			iapMarketScreenController = viewController.iapMarketScreenController;

			levelScreenController = viewController.levelScreenController;
			levelCompleteScreenController = viewController.levelCompleteScreenController;
			noLifeScreenController = viewController.noLifeScreenController;
			noBatteryScreenController = viewController.noBatteryScreenController;
			pauseScreenController = viewController.pauseScreenController;
			levelLoadScreenController = viewController.levelLoadScreenController;

			settingsPanelController = viewController.settingsPanelController;
			moreGamesPanelController = viewController.moreGamesPanelController;
			loaderController = viewController.loaderController;
			popUpController = viewController.popUpController;
			rateUsPanelController = viewController.rateUsPanelController;
			crossPromoPanelController = viewController.crossPromoPanelController;
			inputModeSelectionPanelController = viewController.inputModeSelectionPanelController;
		}

		public override void Enter () {
			base.Enter ();
		}

		public override void Exit () {
			base.Exit ();
		}
	}
}
