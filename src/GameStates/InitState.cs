/*
 * First state after startup. It shows the init screen and checks connectivity with a single web
 * request. Only if that succeeds does it initialise ads and login, log in with the device ID and
 * hand over to data loading. Any failure goes to the no-connection state.
 */
using UnityEngine;
using System;
using System.Collections;
using RSG;

#pragma warning disable 649

namespace GameStates {
	public class InitState : BaseState {
		public override void Enter () {
			base.Enter ();
			initScreenController.Show ();
			StartCoroutine (NoConnectionRoutine (InitServices, NoConnectionRoutineError));
		}

		public override void Exit () {
			base.Exit ();
			// Stops a pending connectivity check so that its callbacks cannot change state after
			// this state is left.
			StopAllCoroutines ();
		}

		public void InitServices () {
			AdSystem.Instance.Init ();
			LoginService.Init ();

			switch (Config.launchMode) {
				case LaunchMode.Test:
					InitTestMode ();
					break;

				default:
					// Data loading starts only when login resolves; a rejected login goes to the
					// no-connection screen.
					LoginService.LoginWithCustomID (Config.deviceID).Then (gameController.ToDataInitState)
						.Catch (ex => NoConnectionRoutineError (ex.Message));
					break;
			}
		}

		public void NoConnectionRoutineError (string error) {
			Debug.LogException (new Exception (error));
			gameController.ToNoConnectionState ();
		}

		private IEnumerator NoConnectionRoutine (Action OnSuccess, Action<string> OnError) {
			WWW www = new WWW ("https://google.es");

			yield return www;

			if (www.error == null) {
				OnSuccess ();
			} else {
				OnError (www.error);
			}
			www.Dispose ();
		}

		/// <summary>
		/// Test launch mode skips login and data loading and starts a fixed drone, mode and stage
		/// directly.
		/// </summary>
		private void InitTestMode () {
			game.level.droneType = DroneType.Quadcopter;
			game.level.gameMode = GameMode.Exploration;
			game.level.stageType = StageType.Warehouse;

			CameraController.Instance.SetTarget (levelController.gameObject);

			gameController.ToLevelStartState ();
		}
	}
}
