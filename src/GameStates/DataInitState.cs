/*
 * Loads the remote data needed before the menus. It requests the player, catalog, publisher data,
 * rules data and content data in parallel as promises, and each success bumps a shared counter. A
 * polling coroutine waits for that counter to reach five. It then initialises the UI panels, the
 * global systems and the level controller and moves to drone selection. If ten seconds pass first,
 * it switches to the no-connection state.
 */
using UnityEngine;

using System.Collections;

using DG.Tweening;

using Firebase.Analytics;

using RSG;

#pragma warning disable 649

namespace GameStates {
	public class DataInitState : BaseState {
		/// <summary>
		/// One step per successful request: the player (after the inventory step), the catalog, the
		/// publisher data, the rules data and the content data.
		/// </summary>
		private const int INIT_STATE = 5;
		private const int INIT_SECS = 10;

		private int state;
		private float secs;
		private Coroutine nextScreenRoutine;


		public override void Enter () {
			base.Enter ();
			state = 0;

			initScreenController.Show ();
			nextScreenRoutine = StartCoroutine (ToNextScreenRoutine ());

			CameraController.Instance.ToInitialPose ();

			// Failures are only logged and never increment state, so a failed request ends in the
			// timeout path.
			PlayerService.GetPlayer ().Then (OnGetPlayerSuccess).Catch (Debug.LogException);

			CatalogService.GetCatalog ().Then ((catalog) => {
				game.catalog = catalog;
				state++;
			}).Catch (Debug.LogException);

			PublisherDataService.GetPublisherData ().Then ((publisherData) => {
				game.publisherData = publisherData;
				state++;
			}).Catch (Debug.LogException);

			RulesDataService.GetRulesData ().Then ((rulesData) => {
				Config.rulesData = rulesData;
				state++;
			}).Catch (Debug.LogException);

			ContentDataService.GetContentData ().Then ((contentData) => {
				game.contentData = contentData;
				state++;
			}).Catch (Debug.LogException);
		}

		public override void Exit () {
			base.Exit ();

			loaderController.Hide ();
			initScreenController.Hide ();
			if (nextScreenRoutine != null) {
				StopCoroutine (nextScreenRoutine);
				nextScreenRoutine = null;
			}
		}

		public void OnGetPlayerSuccess (Player player) {
			game.player = player;
			Config.settingsData = player.playerData.settingsData;

			IncreasePlayerTotalSessions ();

			// When the initial inventory applies, the player step counts only after the new
			// inventory has been stored.
			if (InitialInventorySystem.CanApply (game.player.inventory)) {
				InitialInventorySystem.Apply (game.player).Then ((Inventory inventory) => {
					game.player.inventory = inventory;
					state++;
				});
			} else {
				state++;
			}
		}

		public void OnInitialInventorySystemApply (Inventory inventory) {
			game.player.inventory = inventory;
			gameController.ToDroneSelectionState ();
		}

		private IEnumerator ToNextScreenRoutine () {
			secs = 0;

			while (state < INIT_STATE) {
				// Polls every 0.1 s and adds 0.1 to secs each tick, so the timeout fires after
				// roughly 101 ticks, a little over ten seconds.
				yield return new WaitForSeconds (0.1f);
				secs += 0.1f;
				Debug.LogWarning ("state " + state);

				if (secs > INIT_SECS) {
					gameController.ToNoConnectionState ();
				}
			}

			// InitUI and InitSystems read the player, publisherData, contentData and catalog, so
			// they must wait for all five results.
			InitUI ();
			InitSystems ();

			levelController.Init (game.level);

			gameController.ToDroneSelectionState ();
		}

		private void IncreasePlayerTotalSessions () {
			game.player.playerData.analyticsData.totalSessions++;

			// On a first session the player is marked as having accepted privacy before the player
			// data is saved at the end.
			if (game.player.playerData.analyticsData.IsFirstSession) {
				game.player.playerData.hasAcceptedPrivacy = true;
			}

			FirebaseAnalytics.LogEvent (FirebaseAnalytics.EventLogin, "total_sessions", game.player.playerData.analyticsData.totalSessions);

			PlayerDataService.SetPlayerData (game.player.playerData);
		}

		private void InitUI () {
            // Whenever the settings panel reports a change, the global settings are copied back
            // into the player data and saved.
            settingsPanelController.Init (delegate {
                Debug.LogWarning ("settingsPanelController");
                game.player.playerData.settingsData = Config.settingsData;
                PlayerDataService.SetPlayerData (game.player.playerData);
            });

			moreGamesPanelController.Init (game.publisherData.moreGamesPanelData);
			rateUsPanelController.Init (game.publisherData, game.player.playerData);
			crossPromoPanelController.Init (game.publisherData.crossPromoPanelData);
			levelLoadScreenController.Init (game.contentData);
		}

		private void InitSystems () {
			IAPSystem.Instance.Init (game.catalog.iapItems);
			AudioSystem.Instance.Init (game.player.playerData.settingsData);
			AdSystem.Instance.ShowBanner ();
		}
	}
}
