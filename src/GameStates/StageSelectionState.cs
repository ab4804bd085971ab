/*
 * The stage selection state shows the stage screen for the current player and hides it and the
 * more-games panel on exit. Selecting a stage stores its type and moves to level loading, first
 * showing the input-mode picker on a player's very first play. Return goes back to drone
 * selection, and the market button logs an analytics event before opening the IAP market.
 */
using UnityEngine;
using Firebase.Analytics;

namespace GameStates
{
    public class StageSelectionState : BaseState
    {
        public override void Enter()
        {
            base.Enter();
            stageSelectionScreenController.Show(game.player);
        }

        public override void Exit()
        {
            base.Exit();

            moreGamesPanelController.Hide();
            stageSelectionScreenController.Hide();
        }

        public void OnSettingsButtonClickEvent()
        {
            settingsPanelController.Show();
        }

        public void OnSelectButtonClickEvent(StageType stageType)
        {
            // Logged on every click, including the first-session path through the input-mode picker.
            FirebaseAnalytics.LogEvent("stage_select_button_click", "stage_type", stageType.ToString());

            // The stage type is stored before either branch, so it is already set when the
            // picker's callback triggers the transition later.
            game.level.stageType = stageType;

            // Only on the first play of the first session, the input-mode picker is shown instead
            // of loading the level. Its callback saves the choice, then loads the level.
            if (game.player.playerData.analyticsData.IsFirstSession && game.level.session.IsFirstPlay)
            {
                inputModeSelectionPanelController.Show(game.player.playerData.settingsData.inputMode, (inputMode) =>
                {
                    game.player.playerData.settingsData.inputMode = inputMode;
                    PlayerDataService.SetPlayerData(game.player.playerData);
                    // The player data is saved before ToLevelLoadState, so the chosen mode is
                    // persisted before the level starts loading.
                    gameController.ToLevelLoadState();
                });
            }
            else
            {
                gameController.ToLevelLoadState();
            }
        }

        public void OnReturnButtonClickEvent()
        {
            gameController.ToDroneSelectionState();
        }

        public void OnIAPMarketButtonClickEvent()
        {
            // The analytics event is sent before the state change.
            FirebaseAnalytics.LogEvent("stage_selection_iap_market_button_click");

            gameController.ToIAPMarketState();
        }

        protected override void AddListeners()
        {
            // The four handlers listen to static events from four different controllers, and each
            // one is removed again in RemoveListeners.
            NavigationPanelController.SettingsButtonClickEvent += OnSettingsButtonClickEvent;
            StageSelectionScreenController.ReturnButtonClickEvent += OnReturnButtonClickEvent;
            StagePanelController.SelectButtonClickEvent += OnSelectButtonClickEvent;
            PlayerPanelController.IAPMarketButtonClickEvent += OnIAPMarketButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            NavigationPanelController.SettingsButtonClickEvent -= OnSettingsButtonClickEvent;
            StageSelectionScreenController.ReturnButtonClickEvent -= OnReturnButtonClickEvent;
            StagePanelController.SelectButtonClickEvent -= OnSelectButtonClickEvent;
            PlayerPanelController.IAPMarketButtonClickEvent -= OnIAPMarketButtonClickEvent;
        }
    }
}
