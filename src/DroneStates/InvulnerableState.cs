/*
 * Temporary drone state in which the collision behaviour is disabled while the drone flies exactly
 * as in ActiveState and its renderers blink. After Config.rulesData.droneInvulnerableStateTime
 * seconds, the routine returns the drone to the active state. Exit stops the routine, re-enables
 * collisions, stops the audio and makes every renderer visible, so leaving early never leaves the
 * drone hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DroneStates
{
    #pragma warning disable 0649
    public class InvulnerableState : BaseState
    {
        // Dependency Injection
        [SerializeField] float blinkTime = 0.1f;
        
        public override void Enter()
        {
            base.Enter();
            StartCoroutine(InvulnerableRoutine());
            collisionBehaviour.Disable();
        }

        public override void Exit()
        {
            base.Exit();
            // Also cancels the routine when the state is left before its timer ends, so it cannot
            // call ToActiveState later.
            StopAllCoroutines();
            collisionBehaviour.Enable();
            audioSourceController.Stop();
            ToggleRenderers(true);
        }

        public override void Play()
        {
            if (audioSourceController != null) SetAudioSource();
        }

        public override void FixedPlay()
        {
            if (InputSystem.keyboardInputData.IsInUse)
            {
                movementBehaviour.Slowdown(InputSystem.keyboardInputData.pitch, InputSystem.keyboardInputData.roll);
                movementBehaviour.MoveSidewards(InputSystem.keyboardInputData.roll);
                movementBehaviour.Rotate(InputSystem.keyboardInputData.yaw);
                movementBehaviour.MoveForward(InputSystem.keyboardInputData.pitch);
                movementBehaviour.MoveUpwards(InputSystem.keyboardInputData.throttle, InputSystem.keyboardInputData.pitch);
            }
            else
            {
                movementBehaviour.Slowdown(InputSystem.inputData.pitch, InputSystem.inputData.roll);
                movementBehaviour.MoveSidewards(InputSystem.inputData.roll);
                movementBehaviour.Rotate(InputSystem.inputData.yaw);
                movementBehaviour.MoveForward(InputSystem.inputData.pitch);
                movementBehaviour.MoveUpwards(InputSystem.inputData.throttle, InputSystem.inputData.pitch);
            }
        }

        IEnumerator InvulnerableRoutine()
        {
            float initialTime = Time.time;

            // The time check comes before each wait, so the loop can overrun by up to one
            // blinkTime. With 2 s and 0.1 s this gives about 20 flips.
            while (Time.time - initialTime <= Config.rulesData.droneInvulnerableStateTime)
            {
                yield return new WaitForSeconds(blinkTime);
                ToggleRenderers();
            }

            // An odd number of flips would leave the renderers hidden, so they are forced on
            // before leaving the state.
            ToggleRenderers(true);

            // Switches the drone back to flight with collisions once the timer ends.
            droneController.ToActiveState(null);
        }

        void SetAudioSource()
        {
            float speed = rb.velocity.magnitude;

            audioSourceController.SetPitch(1f + (speed / 15f));
            audioSourceController.SetSpatialBlend(speed);
        }

        /// <summary>
        /// With no argument, each renderer flips its own enabled flag independently; passing true
        /// makes all of them visible.
        /// </summary>
        void ToggleRenderers(bool active = false)
        {
            if (active)
            {
                renderers.ForEach(rend => {
                    rend.enabled = true;
                });
            }
            else
            {
                renderers.ForEach(rend => {
                    rend.enabled = !rend.enabled;
                });
            }
        }
    }
}
