/*
 * Drives the garage menu. On entry it unloads any stage scene still loaded, shows the selection
 * screen and the current drone, sets the setup camera, starts the menu music and shows one promo
 * panel. Input arrives through static UI events. The arrows cycle the drone type with wrap-around.
 * Select stores the drone and exploration mode and moves on to stage selection. Buy runs the drone
 * unlock and reloads the player. The navigation buttons open settings, the store page, a rewarded
 * video or the IAP market.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using DG.Tweening;

using Firebase.Analytics;

using RSG;

#pragma warning disable 649

namespace GameStates {
	public class DroneSelectionState : BaseState {
		public override void Enter () {
			base.Enter ();

			// Runs before the drone is shown, because it shows the garage and makes build index 1
			// the active scene again.
			UnloadCurrentStageScene ();
			ShowDroneSelectionScreen ();

			moreGamesPanelController.Show ();

			levelController.dronesController.ShowAll ();
			ShowCurrentDrone ();

			CameraController.Instance.SetMode (CameraMode.Setup);
			AudioSystem.Instance.PlayAudioClip ("Menu", AudioLayer.Music, false);

			ShowPromoPanels ();
		}

		public override void Exit () {
			base.Exit ();

			droneSelectionScreenController.Hide ();
		}

		public void OnSelectButtonClickEvent (DroneType droneType) {
			game.level.droneType = droneType;
			game.level.gameMode = GameMode.Exploration;

			FirebaseAnalytics.LogEvent ("drone_select_button_click", "drone_type", droneType.ToString ());

			gameController.ToStageSelectionState ();
		}

		public void OnBuyButtonClickEvent (DroneType droneType) {
			CatalogItem drone = game.catalog.GetDrone (droneType);

			if (DroneUnlockSystem.CanApply (game.player, drone)) {
				// The unlocked panel is shown before the unlock promise settles; the selection
				// screen is refreshed later, in OnDroneUnlockSystemApply.
				droneSelectionScreenController.droneUnlockedPanelController.Show (drone);
				DroneUnlockSystem.Apply (game.player, drone).Then (OnDroneUnlockSystemApply);
			}
		}

		public void OnSettingsButtonClickEvent () {
			settingsPanelController.Show ();
		}

		public void OnDroneUnlockSystemApply (Item item) {
			// Reloads the whole player and refreshes the screen with it, instead of patching only
			// the unlocked item.
			PlayerService.GetPlayer ().Then ((Player player) => {
				game.player = player;
				ShowDroneSelectionScreen ();
			});

			FirebaseAnalytics.LogEvent ("drone_unlocked", "drone_type", item.type.ToString ());
		}

		public void OnRateUsButtonClickEvent () {
			FirebaseAnalytics.LogEvent ("drone_selection_rate_us_button_click");
			Application.OpenURL (game.publisherData.googlePlayURL);
		}

		public void OnRewardedVideoButtonClickEvent () {
			FirebaseAnalytics.LogEvent ("drone_selection_rewarded_video_button_click");
			AdSystem.Instance.ShowRewardedVideo (OnRewardedVideoCompleted, null);
		}

		public void OnIAPMarketButtonClickEvent () {
			FirebaseAnalytics.LogEvent ("drone_selection_iap_market_button_click");
			gameController.ToIAPMarketState ();
		}

		public void OnDroneSelectionButtonClickEvent (Direction direction) {
			SetLevelDroneType (direction);
			ShowCurrentDrone ();
		}

		public void OnRewardedVideoCompleted () {
			CatalogPrize prize = game.catalog.GetPrizeByID ("RewardedVideoPrize");

			// The amount comes from the catalog prize with the ID RewardedVideoPrize. The popup
			// reports that amount, while game.player.coins takes the currency value returned by
			// the service.
			CurrencyService.IncreaseCurrency (CurrencyCode.CO, prize.bundledCoins).Then ((Currency currency) => {
				popUpController.Show (new PopUpData (PopUpType.Info, "Congratulations".ToUpper (), "You've got " + prize.bundledCoins + " extra coins!"));
				game.player.coins = currency;
			}).Catch (Debug.LogException);
		}

		/// <summary>
		/// The navigation panel and the player panel both send their IAP market events to the same
		/// handler. RemoveListeners must unsubscribe exactly these, because the events are static
		/// and would otherwise keep calling this state.
		/// </summary>
		protected override void AddListeners () {
			DronePanelController.SelectButtonClickEvent += OnSelectButtonClickEvent;
			DronePanelController.BuyButtonClickEvent += OnBuyButtonClickEvent;

			NavigationPanelController.SettingsButtonClickEvent += OnSettingsButtonClickEvent;
			NavigationPanelController.RateUsButtonClickEvent += OnRateUsButtonClickEvent;
			NavigationPanelController.RewardedVideoButtonClickEvent += OnRewardedVideoButtonClickEvent;
			NavigationPanelController.IAPMarketButtonClickEvent += OnIAPMarketButtonClickEvent;

			DroneSelectionPanelController.DroneSelectionButtonClickEvent += OnDroneSelectionButtonClickEvent;

			PlayerPanelController.IAPMarketButtonClickEvent += OnIAPMarketButtonClickEvent;
		}

		protected override void RemoveListeners () {
			DronePanelController.SelectButtonClickEvent -= OnSelectButtonClickEvent;
			DronePanelController.BuyButtonClickEvent -= OnBuyButtonClickEvent;

			NavigationPanelController.SettingsButtonClickEvent -= OnSettingsButtonClickEvent;
			NavigationPanelController.RateUsButtonClickEvent -= OnRateUsButtonClickEvent;
			NavigationPanelController.RewardedVideoButtonClickEvent -= OnRewardedVideoButtonClickEvent;
			NavigationPanelController.IAPMarketButtonClickEvent -= OnIAPMarketButtonClickEvent;

			DroneSelectionPanelController.DroneSelectionButtonClickEvent -= OnDroneSelectionButtonClickEvent;

			PlayerPanelController.IAPMarketButtonClickEvent -= OnIAPMarketButtonClickEvent;
		}

		private void SetLevelDroneType (Direction direction) {
			// Steps the enum one place and wraps around. With three drones, type 2 moving right
			// becomes 3, which is not below the count, so it wraps to Quadcopter. Type 0 moving
			// left becomes -1 and wraps to type 2.
			game.level.droneType = direction == Direction.Left ? --game.level.droneType : ++game.level.droneType;

			if ((int)game.level.droneType >= levelController.dronesController.drones.Count) {
				game.level.droneType = DroneType.Quadcopter;
			}

			if ( (int)game.level.droneType < 0) {
				game.level.droneType = (DroneType) (levelController.dronesController.drones.Count - 1);
			}
		}

		private void ShowCurrentDrone () {
			levelController.ShowCurrentDrone ();
			CameraController.Instance.SetTarget (levelController.CurrentDroneController.gameObject);
			droneSelectionScreenController.Show (levelController.CurrentDroneData);
		}

		private void UnloadCurrentStageScene () {
			// Nothing to unload when no stage controller is registered.
			if (levelController.CurrentStageController == null) {
				return;
			}

			// Stage scenes sit at build index stageType + 2, so stage type 0 unloads index 2.
			SceneManager.UnloadSceneAsync ((int)game.level.stageType + 2);
			levelController.UnRegisterStageController ();
			levelController.garageController.Show ();
			SceneManager.SetActiveScene (SceneManager.GetSceneByBuildIndex (1));
		}

		private void ShowDroneSelectionScreen () {
			droneSelectionScreenController.Show (levelController.CurrentDroneData, game.catalog, game.player);
		}

		private void ShowPromoPanels () {
			// A pending rate-us prompt, which the no-life and no-battery states can arm, takes
			// precedence over the cross-promo panel.
			if (rateUsPanelController.HasEventPrompt) {
				rateUsPanelController.Show ();
			} else {
				crossPromoPanelController.Show (game.player.playerData.analyticsData, game.level.session);
			}
		}
	}
}
