/*
 * The pause menu state shows the pause screen and the level's input panel. It reacts to the
 * continue, input-mode, settings and exit buttons through static PauseScreenController events.
 * Exiting records the level result when allowed, shows an interstitial ad and returns to drone
 * selection.
 */
using UnityEngine;
using Firebase.Analytics;

namespace GameStates
{
    public class PauseState : BaseState
    {
        public override void Enter()
        {
            base.Enter();

            pauseScreenController.Show();
            levelScreenController.ShowInputPanel(game.player.playerData);
        }

        public override void Exit()
        {
            base.Exit();

            pauseScreenController.Hide();
        }

        public void OnContinueButtonClickEvent()
        {
            gameController.ToContinueState();
        }

        public void OnInputModeButtonClickEvent()
        {
            // The picker opens on the current input mode. Its callback stores the choice and
            // persists the player data, and the game stays paused.
            inputModeSelectionPanelController.Show(game.player.playerData.settingsData.inputMode, (inputMode) =>
            {
                game.player.playerData.settingsData.inputMode = inputMode;
                PlayerDataService.SetPlayerData(game.player.playerData);
            });
        }

        public void OnSettingsButtonClickEvent()
        {
            settingsPanelController.Show();
        }

        public void OnExitButtonClickEvent()
        {
            // The level result is applied before leaving. Apply's failure is only logged through
            // Catch, and the transition doesn't wait for it.
            ApplyLevelEndSystem();
            AdSystem.Instance.ShowInterstitialVideo();
            gameController.ToDroneSelectionState();
        }

        protected override void AddListeners()
        {
            PauseScreenController.ContinueButtonClickEvent += OnContinueButtonClickEvent;
            PauseScreenController.InputModeButtonClickEvent += OnInputModeButtonClickEvent;
            PauseScreenController.SettingsButtonClickEvent += OnSettingsButtonClickEvent;
            PauseScreenController.ExitButtonClickEvent += OnExitButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            // These events are static, so each handler must be removed here, or it would still run
            // after the state is exited.
            PauseScreenController.ContinueButtonClickEvent -= OnContinueButtonClickEvent;
            PauseScreenController.InputModeButtonClickEvent -= OnInputModeButtonClickEvent;
            PauseScreenController.SettingsButtonClickEvent -= OnSettingsButtonClickEvent;
            PauseScreenController.ExitButtonClickEvent -= OnExitButtonClickEvent;
        }

        private void ApplyLevelEndSystem()
        {
            if (LevelEndSystem.CanApply(game.level.play))
            {
                LevelEndSystem.Apply(game.player, game.level.play).Catch(Debug.LogException);
            }
        }
    }
}
