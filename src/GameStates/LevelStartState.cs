/*
 * Prepares a fresh play of the level and counts down before gameplay. Enter resets the play data,
 * counts the attempt, places the idle drone at the stage spawn point, applies the configured
 * camera mode, logs the start and plays a sound, then starts the countdown. Exit stops that
 * countdown so that after a pause it cannot switch state later.
 */
using System.Collections;
using UnityEngine;
using Firebase.Analytics;

namespace GameStates
{
    public class LevelStartState : BaseState
    {
        public override void Enter()
        {
            base.Enter();

            game.level.play.Init();
            game.level.session.totalPlays++;

            levelScreenController.Show(game.level);
            levelController.CurrentDroneController.ToIdleState(levelController.CurrentStageController.spawnPoint);
            levelController.CurrentStageController.Show();

            CameraController.Instance.SetMode(Config.settingsData.cameraMode);

            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelStart);

            AudioSystem.Instance.PlayAudioClip("LevelStart", AudioLayer.Gameplay, false);

            StartCoroutine(CountdownRoutine());
        }

        public override void Exit()
        {
            base.Exit();

            StopAllCoroutines();
        }

        public void OnPauseButtonClickEvent()
        {
            gameController.ToPauseState();
        }

        protected override void AddListeners()
        {
            LevelScreenController.PauseButtonClickEvent += OnPauseButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            LevelScreenController.PauseButtonClickEvent -= OnPauseButtonClickEvent;
        }

        private IEnumerator CountdownRoutine()
        {
            // The panel shows each value down to zero: a count of 3 shows 3, 2, 1, 0 about a
            // second apart, then gameplay starts.
            var count = TOTAL_COUNT;

            levelScreenController.ShowCountdownPanel(count);

            while (count > 0)
            {
                yield return new WaitForSeconds(1.0f);

                count--;

                levelScreenController.ShowCountdownPanel(count);
            }

            gameController.ToLevelState();
        }
    }
}
