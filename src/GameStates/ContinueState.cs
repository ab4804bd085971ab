/*
 * Resumes a level after a respawn. It shows the level screen, puts the current drone back to idle
 * at the stage spawn point, restores the configured camera mode and counts down to the level
 * state.
 */
using UnityEngine;

using System.Collections;

#pragma warning disable 649

namespace GameStates {
	public class ContinueState : BaseState {
		public override void Enter () {
			base.Enter ();

			levelScreenController.Show (game.level);
			levelController.CurrentDroneController.ToIdleState (levelController.CurrentStageController.spawnPoint);
			CameraController.Instance.SetMode (Config.settingsData.cameraMode);

			StartCoroutine (CountdownPanelRoutine ());
		}

		public override void Exit () {
			base.Exit ();
			// Stops the countdown so that leaving early, for example to pause, does not later
			// force the level state.
			StopAllCoroutines ();
		}

		public void OnPauseButtonClickEvent () {
			gameController.ToPauseState ();
		}

		protected override void AddListeners () {
			LevelScreenController.PauseButtonClickEvent += OnPauseButtonClickEvent;
		}

		protected override void RemoveListeners () {
			LevelScreenController.PauseButtonClickEvent -= OnPauseButtonClickEvent;
		}

		private IEnumerator CountdownPanelRoutine () {
			int count = TOTAL_COUNT;
			levelScreenController.ShowCountdownPanel (count);

			// With TOTAL_COUNT 3 the panel shows 3, 2, 1 and then 0, a second apart, about three
			// seconds in total.
			while (count > 0) {
				yield return new WaitForSeconds (1);
				--count;
				levelScreenController.ShowCountdownPanel (count);
			}

			gameController.ToLevelState ();
		}
	}
}
