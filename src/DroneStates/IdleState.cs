/*
 * On entry the drone plays its Idle animation, switches off movement and collision behaviours and
 * sets rb kinematic.
 */
namespace DroneStates
{
    public class IdleState : BaseState
    {
        public override void Enter()
        {
            base.Enter();
            anim.Play("Idle");
            movementBehaviour.Disable();
            collisionBehaviour.Disable();
            rb.isKinematic = true;
        }
    }
}
