/*
 * Turns physics contacts on the drone into a collision sound, spark particles and a collision
 * event forwarded through DroneController. Init must run before Enable, Disable or any collision,
 * because it sets the controller references and creates the spark system. While the landing
 * behaviour reports the drone as landed, only contacts with enough upward impulse produce events
 * and sparks.
 */
using UnityEngine;

public class DroneCollisionBehaviour : MonoBehaviour
{
    [SerializeField]
    private GameObject sparksPSPrefab;

    private const int SPARKS_AMOUNT = 5;
    private ParticleSystem sparksPS;
    private DroneController droneController;
    private DroneLandingCollisionBehaviour landingCollisionBehaviour;

    private void OnCollisionEnter(Collision collision)
    {
        // Unity still sends collision messages to disabled components, so this check is what lets
        // Disable stop the sound and the events.
        if ( !enabled )
            return;

        AudioSystem.Instance.PlayAudioClip( "DroneCollision", AudioLayer.Environment );

        // Without a landing behaviour, or while the drone is airborne, every collision is
        // reported. While landed, only a hit whose upward impulse passes the threshold is
        // reported.
        if ( !landingCollisionBehaviour || !landingCollisionBehaviour.IsLanded || IsLowerCollision( collision ) )
        {
            droneController.InvokeCollisionEnterEvent( (CollisionLayer)collision.gameObject.layer );
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if ( collision.transform )
        {
            if ( !landingCollisionBehaviour || !landingCollisionBehaviour.IsLanded || IsLowerCollision( collision ) )
            {
                // Sparks are moved to the first contact point and replayed on every frame the
                // contact persists.
                PlaySparksPS( collision.contacts[0].point );
            }
        }
    }

    public void Init( DroneController droneController )
    {
        this.droneController = droneController;
        landingCollisionBehaviour = droneController.landingCollisionBehaviour;
        // The spark system is created as a child of the drone, so it stays attached and is owned
        // by it.
        sparksPS = Instantiate( sparksPSPrefab, transform ).GetComponent<ParticleSystem>();
    }

    public void Enable()
    {
        enabled = true;

        sparksPS.gameObject.SetActive( true );
        // Clear drops any particles left over from before the drone was disabled.
        sparksPS.Clear();
    }

    public void Disable()
    {
        enabled = false;
        sparksPS.gameObject.SetActive( false );
    }

    private void PlaySparksPS( Vector3 position )
    {
        sparksPS.transform.position = position;
        sparksPS.Play();
    }

    private bool IsLowerCollision( Collision collision )
    {
        // The impulse's world-up component is compared against the rules threshold. Resting
        // contact while landed stays below it and is ignored.
        return landingCollisionBehaviour.IsLanded &&
            collision.impulse.y > Config.rulesData.droneImpulseForLowerCollision;
    }
}
