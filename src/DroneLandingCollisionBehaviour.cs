/*
 * Tracks the trigger colliders that currently overlap the drone and reports it as landed while any
 * remain. Colliders are added on trigger enter and removed on exit, and Update prunes destroyed or
 * inactive ones. Init copies the drone's Rigidbody reference.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable 0649
public class DroneLandingCollisionBehaviour : MonoBehaviour
{
    // CONSTANTS
    const float MAX_SPEED_FOR_LANDING = 1f;

    Rigidbody rb;

    /// <summary>
    /// The Contains checks keep each collider at most once, so a single exit event fully removes
    /// it.
    /// </summary>
    public List<Collider> collisions = new List<Collider>();

    public bool IsLanded => collisions.Any();

    public void Init(DroneController droneController)
    {
        rb = droneController.rb;
    }

    void Update()
    {
        // Skips RemoveAll when nothing is tracked.
        if (!collisions.Any())
        {
            return;
        }

        // Deactivated or destroyed objects do not raise OnTriggerExit, so they are pruned here, or
        // IsLanded would stay true.
        collisions.RemoveAll(collision => !collision || !collision.gameObject.activeInHierarchy);
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (!collisions.Contains(collider))
        {
            collisions.Add(collider);
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collisions.Contains(collider))
        {
            collisions.Remove(collider);
        }
    }
}
