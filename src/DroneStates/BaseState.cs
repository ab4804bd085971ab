/*
 * Shared base for the drone states. Awake caches references from the DroneController on the same
 * object, so subclasses reach its behaviours, Rigidbody, Animator, renderers and audio without
 * lookups. It also records the starting rotation. Enter and Exit log the state after the base
 * State handling.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DroneStates
{
    #pragma warning disable 0649
    public class BaseState : State
    {
        protected DroneController droneController;
        protected DroneCollisionBehaviour collisionBehaviour;
        protected DroneLandingCollisionBehaviour landingCollisionBehaviour;
        protected DroneMovementBehaviour movementBehaviour;
        protected Animator anim;
        protected Rigidbody rb;
        protected List<Renderer> renderers;
        protected AudioSourceController audioSourceController;

        protected Quaternion initialRotation;
        
        void Awake()
        {
            // Needs a DroneController on the same GameObject; without one, GetComponent returns
            // null and the next line throws.
            droneController = GetComponent<DroneController>();
            collisionBehaviour = droneController.collisionBehaviour;
            movementBehaviour = droneController.movementBehaviour;
            anim = droneController.anim;
            rb = droneController.rb;
            renderers = droneController.renderers;
            audioSourceController = droneController.audioSourceController;

            // Captured once at Awake, before any flight moves the drone.
            initialRotation = transform.rotation;
        }
        
        public override void Enter()
        {
            base.Enter();
            Debug.Log($"{this}.Enter()");
        }

        public override void Exit()
        {
            base.Exit();
            Debug.Log($"{this}.Exit()");
        }
    }
}
