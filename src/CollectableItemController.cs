/*
 * A pickup that reacts when a collider on the drone layer enters its trigger. It plays its sound,
 * hides all its renderers and disables its collider straight away, waits until the sound ends,
 * then raises the static OnTriggerEnterEvent with its type and calls Hide. OnEnable turns the
 * renderers and collider back on, so enabling the object again makes it collectable again. Awake
 * caches the renderers and collider that both paths use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable 0649
public class CollectableItemController : BaseMonoBehaviour
{
    // CONSTANTS
    const int ROTATION_SPEED = 3;

    public CollectableItemType type;

    public GameObject triggerPSPrefab;
    ParticleSystem triggerPS;

    AudioSourceController audioSourceController;

    List<Renderer> rends;
    Collider col;

    public delegate void OnTriggerEnterEventHandler(CollectableItemType type);
    /// <summary>
    /// The event starts with an empty delegate, so raising it needs no null check when there are no
    /// subscribers.
    /// </summary>
    public static event OnTriggerEnterEventHandler OnTriggerEnterEvent = delegate(CollectableItemType type) { };

    void Awake()
    {
        // Includes renderers on child objects, so the whole visual hierarchy is hidden and shown
        // together.
        rends = GetComponentsInChildren<Renderer>().ToList();
        col = GetComponent<Collider>();
    }

    void OnEnable()
    {
        // Undoes what OnTriggerEnterRoutine switched off; Awake has already filled rends and col
        // by this point.
        ToggleRenderers(true);
        col.enabled = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only objects on the drone layer collect the item.
        if (other.gameObject.layer != (int) CollisionLayer.Drone)
        {
            return;
        }

        // Collection runs as a coroutine so the event can wait for the sound to finish.
        StartCoroutine(OnTriggerEnterRoutine());
    }

    ParticleSystem InstantiateParticleSystem(GameObject prefab)
    {
        return InstantiateParticleSystem(prefab, Vector3.zero);
    }

    ParticleSystem InstantiateParticleSystem(GameObject prefab, Vector3 localPosition)
    {
        GameObject psClone = Instantiate(prefab, transform.parent);
        psClone.transform.position = transform.position + localPosition;
        return psClone.GetComponent<ParticleSystem>();
    }

    IEnumerator OnTriggerEnterRoutine()
    {
        // The AudioSourceController is looked up on the first collection and then reused.
        if (audioSourceController == null)
        {
            audioSourceController = GetComponent<AudioSourceController>();
        }


        audioSourceController.Play();

        // Hiding the item and disabling the collider before the wait stops a second trigger from
        // starting another routine while the sound plays.
        ToggleRenderers(false);
        col.enabled = false;

        // Polls every 0.1 s, so the event fires up to about 0.1 s after the sound stops.
        while (audioSourceController.IsPlaying)
        {
            yield return new WaitForSeconds(0.1f);
        }

        OnTriggerEnterEvent(type);

        // Runs only after subscribers have been notified of the collected type.
        Hide();
    }

    void ToggleRenderers(bool isActive)
    {
        rends.ForEach(rend => rend.enabled = isActive);
    }
}
