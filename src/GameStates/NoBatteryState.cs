/*
 * Game-over flow that can refill the battery. It plays the game-over sound, logs the event,
 * applies the level-end system and shows its screen. Exit shows an interstitial and returns to
 * drone selection. A finished rewarded video refills the battery, may arm the rate-us prompt and
 * resumes the level through ContinueState.
 */
using UnityEngine;

using Firebase.Analytics;

using RSG;

#pragma warning disable 649

namespace GameStates {
	public class NoBatteryState : BaseState {
		public override void Enter () {
			base.Enter ();

			AudioSystem.Instance.PlayAudioClip ("GameOver", AudioLayer.Gameplay, false);
			FirebaseAnalytics.LogEvent ("no_battery");
			ApplyLevelEndSystem ();

			noBatteryScreenController.Show ();
		}

		public override void Exit () {
			base.Exit ();

			noBatteryScreenController.Hide ();
		}

		public void OnExitButtonClickEvent () {
			FirebaseAnalytics.LogEvent ("no_battery_exit_video_button_click");

			AdSystem.Instance.ShowInterstitialVideo ();
			gameController.ToDroneSelectionState ();
		}

		public void OnRewardedVideoButtonClickEvent () {
			FirebaseAnalytics.LogEvent ("no_battery_rewarded_video_button_click");

			AdSystem.Instance.ShowRewardedVideo (OnRewardedVideoFinished, null);
		}

		public void OnRewardedVideoFinished () {
			// Passes the battery's maxValue to IncreaseValue, so the result depends on how
			// IncreaseValue adds and limits it.
			game.level.play.battery.IncreaseValue (game.level.play.battery.maxValue);

			game.level.session.hasWatchedRewardedVideo = true;

			ShowRespawnRateUsPanelController ();

			gameController.ToContinueState ();
		}

		protected override void AddListeners () {
			NoBatteryScreenController.ExitButtonClickEvent += OnExitButtonClickEvent;
			NoBatteryScreenController.RewardedVideoButtonClickEvent += OnRewardedVideoButtonClickEvent;
		}

		protected override void RemoveListeners () {
			NoBatteryScreenController.ExitButtonClickEvent -= OnExitButtonClickEvent;
			NoBatteryScreenController.RewardedVideoButtonClickEvent -= OnRewardedVideoButtonClickEvent;
		}

		private void ApplyLevelEndSystem () {
			if (LevelEndSystem.CanApply (game.level.play)) {
				LevelEndSystem.Apply (game.player, game.level.play).Catch (Debug.LogException);
			}
		}

		private void ShowRespawnRateUsPanelController () {
			// The video flag has just been set, so here the prompt is armed exactly when the
			// player has not rated yet. DroneSelectionState later shows it instead of the cross
			// promo.
			if (game.level.session.hasWatchedRewardedVideo && !game.player.playerData.analyticsData.hasRatedUs) {
				rateUsPanelController.SetEventPrompt ();
			}
		}
	}
}
