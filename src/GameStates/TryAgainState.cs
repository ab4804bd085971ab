/*
 * Restarts a level. It resets the play data, shows the level screen and the stage, and parks the
 * drone idle at the stage's spawn point. It then sets the camera mode from config, logs the
 * restart, plays the start sound and runs a one-second countdown before switching to the level
 * state.
 */
using System.Collections;
using UnityEngine;
using Firebase.Analytics;

namespace GameStates
{
    public class TryAgainState : BaseState
    {
        public override void Enter()
        {
            base.Enter();

            game.level.play.Init();

            levelScreenController.Show(game.level);
            levelController.CurrentDroneController.ToIdleState(levelController.CurrentStageController.spawnPoint);
            levelController.CurrentStageController.Show();
            CameraController.Instance.SetMode(Config.settingsData.cameraMode);

            FirebaseAnalytics.LogEvent("level_restart");

            AudioSystem.Instance.PlayAudioClip("LevelStart", AudioLayer.Gameplay, false);
            StartCoroutine(CountdownRoutine());
        }

        public override void Exit()
        {
            base.Exit();
            // Stopping coroutines means that leaving mid-countdown never reaches ToLevelState
            // afterwards.
            StopAllCoroutines();
        }

        IEnumerator CountdownRoutine()
        {
            // With TOTAL_COUNT of 3, the panel shows 3, 2, 1 and 0 a second apart, and the level
            // state starts after about 3 seconds.
            int count = TOTAL_COUNT;

            levelScreenController.ShowCountdownPanel(count);

            while (count > 0)
            {
                yield return new WaitForSeconds(1);
                count--;

                levelScreenController.ShowCountdownPanel(count);
            }

            gameController.ToLevelState();
        }
    }
}
