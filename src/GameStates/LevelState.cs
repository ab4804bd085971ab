/*
 * Runs active gameplay. Enter shows the input panel, activates the drone and starts a seconds
 * timer; Exit hides the screen, idles the drone, stops the timer and resets input. While active,
 * Play drains battery, FixedPlay applies drone stats from its transform, and the subscribed
 * handlers react to collisions, pickups, pause and rewarded video buttons. Running out of lives,
 * taking the last coin and running out of battery each lead to a different state.
 */
using System.Collections;
using UnityEngine;
using Firebase.Analytics;

namespace GameStates
{
    public class LevelState : BaseState
    {
        public override void Enter()
        {
            base.Enter();

            levelScreenController.Show();
            levelScreenController.ShowInputPanel(game.player.playerData);

            levelController.CurrentDroneController.ToActiveState();

            StartCoroutine(TimerRoutine());
        }

        public override void Exit()
        {
            base.Exit();

            levelScreenController.Hide();

            levelController.CurrentDroneController.ToIdleState();

            StopAllCoroutines();

            InputSystem.Reset();
        }

        public override void Play()
        {
            ApplyBatteryConsumptionSystem();
        }

        public override void FixedPlay()
        {
            DroneStatsSystem.Apply(game.level.play, levelController.CurrentDrone.transform);
        }

        public void OnPauseButtonClickEvent()
        {
            gameController.ToPauseState();

            FirebaseAnalytics.LogEvent("pause_button_click");
        }

        public void OnDroneCollisionEnterEvent(CollisionLayer collisionLayer)
        {
            // Hitting a bound costs no life; any other layer takes one life and makes the drone
            // invulnerable.
            if (collisionLayer == CollisionLayer.Bound)
            {
                return;
            }
            
            game.level.play.lives.DecreaseValue(1);

            levelController.CurrentDroneController.ToInvulnerableState();

            // The state changes only when lives run out; otherwise play goes on with the drone
            // invulnerable.
            if (game.level.play.NoLives)
            {
                gameController.ToNoLifeState();
            }
        }

        public void OnCollectableItemTriggerEnterEvent(CollectableItemType collectableItemType)
        {
            switch (collectableItemType)
            {
                case CollectableItemType.Coin:
                    game.level.play.coins.IncreaseValue(Config.rulesData.collectableItemCoins);

                    // The level completes when at most one coin remains at this point: with 2
                    // remaining play continues, and with 1 or 0 it completes.
                    if (levelController.CurrentCollectableItemsController.RemainingCoinsAmount <= 1)
                    {
                        gameController.ToLevelCompleteState();
                    }

                    break;

                // Battery pickups only add charge and never end the level.
                case CollectableItemType.Battery:
                    game.level.play.battery.IncreaseValue(Config.rulesData.collectableItemBattery);

                    break;
            }
        }

        public void OnExtraLifeRewardedVideoButtonEvent()
        {
            FirebaseAnalytics.LogEvent("level_extra_life_button_click");

            // Lives are added only through the first callback passed to the ad system; the second
            // callback is passed as null.
            AdSystem.Instance.ShowRewardedVideo(() =>
            {
                game.level.play.lives.IncreaseValue(Config.rulesData.rewardedVideoLives);
            }, null);
        }

        public void OnExtraBatteryRewardedVideoButtonEvent()
        {
            FirebaseAnalytics.LogEvent("level_extra_battery_button_click");

            AdSystem.Instance.ShowRewardedVideo(() =>
            {
                // Battery is raised by a percentage from the rules, not by the fixed amount that a
                // battery pickup adds.
                game.level.play.battery.IncreasePercentage(Config.rulesData.rewardedVideoBatteryPercentage);
            },
            null);
        }

        protected override void AddListeners()
        {
            LevelScreenController.PauseButtonClickEvent += OnPauseButtonClickEvent;

            DroneController.CollisionEnterEvent += OnDroneCollisionEnterEvent;
            CollectableItemController.OnTriggerEnterEvent += OnCollectableItemTriggerEnterEvent;

            RewardedVideoButtonsController.ExtraLifeRewardedVideoButtonEvent += OnExtraLifeRewardedVideoButtonEvent;
            RewardedVideoButtonsController.ExtraBatteryRewardedVideoButtonEvent += OnExtraBatteryRewardedVideoButtonEvent;
        }

        protected override void RemoveListeners()
        {
            LevelScreenController.PauseButtonClickEvent -= OnPauseButtonClickEvent;

            DroneController.CollisionEnterEvent -= OnDroneCollisionEnterEvent;
            CollectableItemController.OnTriggerEnterEvent -= OnCollectableItemTriggerEnterEvent;

            RewardedVideoButtonsController.ExtraLifeRewardedVideoButtonEvent -= OnExtraLifeRewardedVideoButtonEvent;
            RewardedVideoButtonsController.ExtraBatteryRewardedVideoButtonEvent -= OnExtraBatteryRewardedVideoButtonEvent;
        }

        private IEnumerator TimerRoutine()
        {
            // Runs while the component is active and enabled, adding one to the play time about
            // each second; Exit also stops it.
            while (isActiveAndEnabled)
            {
                yield return new WaitForSeconds(1.0f);

                game.level.play.time++;
            }
        }

        private void ApplyBatteryConsumptionSystem()
        {
            // Drain is applied from the drone's current speed while the battery allows it; once
            // CanApply fails, the game moves to the no-battery state.
            if (BatteryConsumptionSystem.CanApply(game.level.play.battery))
            {
                BatteryConsumptionSystem.Apply(game.level.play, levelController.CurrentDroneController.movementBehaviour.SpeedMagnitude);
            }
            else
            {
                gameController.ToNoBatteryState();
            }
        }
    }
}
