/*
 * Root state machine for a drone. Init gathers the Animator, Rigidbody and renderers, initializes
 * its behaviour components and enters the idle state. The state-change methods can first snap the
 * drone to a given transform. Collisions are reported through one static event shared by every
 * drone instance.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DroneController : StateMachine
{
    public delegate void CollisionEnterEventHandler( CollisionLayer collisionLayer );
    /// <summary>
    /// Starting with an empty delegate means invoking the event with no subscribers doesn't throw a
    /// null reference.
    /// </summary>
    public static event CollisionEnterEventHandler CollisionEnterEvent = delegate { };

    public DroneCollisionBehaviour collisionBehaviour;
    public DroneLandingCollisionBehaviour landingCollisionBehaviour;
    public DroneMovementBehaviour movementBehaviour;
    public DroneData droneData;

    public Animator anim;
    public Rigidbody rb;
   
    public List<Renderer> renderers;

    public AudioSourceController audioSourceController;

    public void Init()
    {
        anim = GetComponentInChildren<Animator>();
        rb = GetComponent<Rigidbody>();
        renderers = GetComponentsInChildren<Renderer>().ToList();

        // The movement and collision behaviours are required here. The landing behaviour is
        // optional and is only initialized when assigned.
        movementBehaviour.Init( this );
        collisionBehaviour.Init( this );

        if ( landingCollisionBehaviour )
        {
            landingCollisionBehaviour.Init( this );
        }

        ToIdleState();
    }

    /// <summary>
    /// Passing a Transform first teleports the drone to its position and rotation, then changes
    /// state.
    /// </summary>
    public void ToIdleState( Transform position = null )
    {
        if ( position != null )
        {
            ToPosition( position );
        }

        ChangeState<DroneStates.IdleState>();
    }

    public void ToActiveState( Transform position = null )
    {
        if ( position != null )
        {
            ToPosition( position );
        }

        ChangeState<DroneStates.ActiveState>();
    }

    public void ToInvulnerableState()
    {
        ChangeState<DroneStates.InvulnerableState>();
    }

    public void InvokeCollisionEnterEvent( CollisionLayer collisionLayer )
    {
        CollisionEnterEvent( collisionLayer );
    }

    public void ToPosition( Transform position )
    {
        // World position and rotation are written straight to the transform rather than through
        // the Rigidbody.
        transform.position = position.position;
        transform.rotation = position.rotation;
    }
}
