/*
 * Loads the level's stage scene additively behind a load screen, then hands off to level start.
 * Enter shows the screens, plays the stage music and starts the coroutine. The coroutine holds
 * scene activation, waits for a stage controller to appear, then waits for the skip flag that the
 * subscribed button handler sets.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameStates
{
    public class LevelLoadState : BaseState
    {
        private bool skip;

        public override void Enter()
        {
            base.Enter();

            // Cleared on every entry so a click from an earlier load cannot release this one.
            skip = false;

            levelLoadScreenController.Show(game.level);
            loaderController.Show();

            AudioSystem.Instance.PlayAudioClip(game.level.stageType.ToString(), AudioLayer.Music, false);

            StartCoroutine(LoadSceneRoutine());
        }

        public override void Exit()
        {
            base.Exit();

            levelLoadScreenController.Hide();
        }

        public void OnSkipButtonClickEvent()
        {
            skip = true;
        }

        protected override void AddListeners()
        {
            LevelLoadScreenController.SkipButtonClickEvent += OnSkipButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            LevelLoadScreenController.SkipButtonClickEvent -= OnSkipButtonClickEvent;
        }

        private IEnumerator LoadSceneRoutine()
        {
            var asyncOperation = SceneManager.LoadSceneAsync((int)game.level.stageType + 2, LoadSceneMode.Additive);
            asyncOperation.allowSceneActivation = false;

            // With activation held, Unity's load progress stops at 0.9 once loading is done, so
            // this loop waits for that point.
            while (asyncOperation.progress < 0.9f)
            {
                yield return new WaitForSeconds(Time.deltaTime);
            }

            asyncOperation.allowSceneActivation = true;

            while (levelController.CurrentStageController == null)
            {
                yield return new WaitForSeconds(Time.deltaTime);
            }

            levelLoadScreenController.ShowSkipButton();
            loaderController.Hide();

            while (!skip)
            {
                yield return new WaitForSeconds(Time.deltaTime);
            }

            levelController.garageController.Hide();

            // Uses the same stageType + 2 build index as the load, so stageType 1 loads and
            // activates build index 3.
            SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex((int)game.level.stageType + 2));
	        
            gameController.ToLevelStartState();
        }
    }
}
