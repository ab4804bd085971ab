/*
 * Drone state for normal flight. Entering makes the Rigidbody respond to physics, enables the
 * movement and collision behaviours and starts the drone sound, which Exit stops. Play retunes the
 * sound by speed. FixedPlay feeds keyboard input while it is in use, and the other input data
 * otherwise, to the movement methods in a fixed order.
 */
using UnityEngine;

namespace DroneStates
{
    #pragma warning disable 0649
    public class ActiveState : BaseState
    {
        public override void Enter()
        {
            base.Enter();
            rb.isKinematic = false;
            movementBehaviour.Enable();
            collisionBehaviour.Enable();
            audioSourceController.Play();
        }

        public override void Exit()
        {
            base.Exit();
            audioSourceController.Stop();
        }

        public override void Play()
        {
            if (audioSourceController != null) SetAudioSource();
        }

        public override void FixedPlay()
        {
            // Pitch doubles as the forward input for Slowdown, MoveForward and MoveUpwards.
            // Slowdown runs first, so the speed cap and damping act before this step's forces are
            // added.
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

        void SetAudioSource()
        {
            float speed = rb.velocity.magnitude;

            // Pitch rises linearly with speed: 15 gives 2.0 and 30 gives 3.0. The spatial blend
            // receives the raw speed.
            audioSourceController.SetPitch(1f + (speed / 15f));
            audioSourceController.SetSpatialBlend(speed);
        }
    }
}
