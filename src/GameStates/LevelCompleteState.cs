/*
 * Ends a level successfully. It plays the completion sound, logs the event, applies the level-end
 * system when the play qualifies and shows the results screen. Both exits, back to drone setup or
 * replaying the level, show an interstitial first.
 */
using UnityEngine;

using Firebase.Analytics;

using RSG;

#pragma warning disable 649

namespace GameStates {
	public class LevelCompleteState : BaseState {
		public override void Enter () {
			base.Enter ();

			AudioSystem.Instance.PlayAudioClip ("LevelComplete", AudioLayer.Gameplay, false);
			FirebaseAnalytics.LogEvent ("level_complete");
			ApplyLevelEndSystem ();

			// Shown without waiting for the level-end promise, whose errors are only logged.
			levelCompleteScreenController.Show (game.level, game.player);
		}

		public override void Exit () {
			base.Exit ();
			levelCompleteScreenController.Hide ();
		}

		public void OnSetupButtonClickEvent () {
			AdSystem.Instance.ShowInterstitialVideo ();
			gameController.ToDroneSelectionState ();
		}

		protected void OnPlayAgainButtonClickEvent () {
			AdSystem.Instance.ShowInterstitialVideo ();
			gameController.ToLevelStartState ();
		}

		protected override void AddListeners () {
			LevelCompleteScreenController.SetupButtonClickEvent += OnSetupButtonClickEvent;
			LevelCompleteScreenController.PlayAgainButtonClickEvent += OnPlayAgainButtonClickEvent;
		}

		protected override void RemoveListeners () {
			LevelCompleteScreenController.SetupButtonClickEvent -= OnSetupButtonClickEvent;
			LevelCompleteScreenController.PlayAgainButtonClickEvent -= OnPlayAgainButtonClickEvent;
		}

		private void ApplyLevelEndSystem () {
			// LevelEndSystem.CanApply decides from the current play whether anything is applied at
			// all.
			if (LevelEndSystem.CanApply (game.level.play)) {
				LevelEndSystem.Apply (game.player, game.level.play).Catch (Debug.LogException);
			}
		}
	}
}
