/*
 * Shows the in-app purchase market and handles purchases reported by IAPSystem. It shows an info
 * popup for the item, stores the coins returned by the purchase system and returns to the state
 * that was active before.
 */
using UnityEngine;

using RSG;

#pragma warning disable 649

namespace GameStates {
	public class IAPMarketState : BaseState {
		public override void Enter () {
			base.Enter ();

			iapMarketScreenController.Show (game.player, game.catalog.iapItems);
			moreGamesPanelController.Show ();
		}

		public override void Exit () {
			base.Exit ();

			iapMarketScreenController.Hide ();
		}

		public void OnReturnButtonClickEvent () {
			// An interstitial is shown on leaving only if nothing was bought during this session.
			if (!game.level.session.hasMadePurchase) {
				AdSystem.Instance.ShowInterstitialVideo ();
			}

			gameController.PreviousState ();
		}

		public void OnProcessPurchaseEvent (string iapItemID) {
			CatalogItem iapItem = game.catalog.GetIAPItemByID (iapItemID);
			// Setting this flag also suppresses the interstitial on return; the popup is given the
			// rate-us panel's Show as its callback.
			game.level.session.hasMadePurchase = true;

			popUpController.Show (
				new PopUpData (
					PopUpType.Info,
					iapItem.displayName,
					iapItem.description,
					rateUsPanelController.Show
				)
			);

			ApplyIAPSystems (iapItem);
		}

		protected override void AddListeners () {
			IAPMarketScreenController.ReturnButtonClickEvent += OnReturnButtonClickEvent;
			IAPSystem.ProcessPurchaseEvent += OnProcessPurchaseEvent;
		}

		protected override void RemoveListeners () {
			IAPMarketScreenController.ReturnButtonClickEvent -= OnReturnButtonClickEvent;
			IAPSystem.ProcessPurchaseEvent -= OnProcessPurchaseEvent;
		}

		private void ApplyIAPSystems (CatalogItem iapItem) {
			IAPItemPurchaseSystem.Apply (iapItem).Then ((Currency coins) => game.player.coins = coins).Catch (Debug.LogException);
		}
	}
}
