/*
 * Game-over flow that can grant one extra life. It plays the game-over sound, logs the event,
 * applies the level-end system and shows its screen. Exit shows an interstitial and returns to
 * drone selection. A finished rewarded video adds a life, may arm the rate-us prompt and resumes
 * the level through ContinueState.
 */
using UnityEngine;

using Firebase.Analytics;

using RSG;

#pragma warning disable 649

namespace GameStates {
	public class NoLifeState : BaseState {
		public override void Enter () {
			base.Enter ();

			AudioSystem.Instance.PlayAudioClip ("GameOver", AudioLayer.Gameplay, false);
			FirebaseAnalytics.LogEvent ("no_lives");
			ApplyLevelEndSystem ();

			noLifeScreenController.Show ();
		}

		public override void Exit () {
			base.Exit ();

			noLifeScreenController.Hide ();
		}

		public void OnVideoButtonClickEvent () {
			FirebaseAnalytics.LogEvent ("no_lives_rewarded_video_button_click");

			AdSystem.Instance.ShowRewardedVideo (OnRewardedVideoFinished, null);
		}

		public void OnRewardedVideoFinished () {
			// Exactly one life is added per watched video, then play resumes after the countdown.
			game.level.play.lives.IncreaseValue (1);

			game.level.session.hasWatchedRewardedVideo = true;

			ShowRespawnRateUsPanelController ();

			gameController.ToContinueState ();
		}

		public void OnExitButtonClickEvent () {
			FirebaseAnalytics.LogEvent ("no_lives_exit_video_button_click");

			AdSystem.Instance.ShowInterstitialVideo ();
			gameController.ToDroneSelectionState ();
		}

		protected override void AddListeners () {
			NoLifeScreenController.VideoButtonClickEvent += OnVideoButtonClickEvent;
			NoLifeScreenController.ExitButtonClickEvent += OnExitButtonClickEvent;
		}

		protected override void RemoveListeners () {
			NoLifeScreenController.VideoButtonClickEvent -= OnVideoButtonClickEvent;
			NoLifeScreenController.ExitButtonClickEvent -= OnExitButtonClickEvent;
		}

		private void ApplyLevelEndSystem () {
			if (LevelEndSystem.CanApply (game.level.play)) {
				LevelEndSystem.Apply (game.player, game.level.play).Catch (Debug.LogException);
			}
		}

		private void ShowRespawnRateUsPanelController () {
			// The video flag has just been set, so the prompt is armed only when the player has
			// not rated yet. DroneSelectionState later shows it instead of the cross promo.
			if (game.level.session.hasWatchedRewardedVideo && !game.player.playerData.analyticsData.hasRatedUs) {
				rateUsPanelController.SetEventPrompt ();
			}
		}
	}
}
