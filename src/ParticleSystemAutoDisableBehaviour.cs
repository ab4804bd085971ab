/*
 * Deactivates the particle system's GameObject once it has stopped emitting and no particles
 * remain.
 */
using UnityEngine;

public class ParticleSystemAutoDisableBehaviour : MonoBehaviour
{
    private ParticleSystem ps;

    private void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        // Unity's implicit bool check skips objects that have no ParticleSystem component.
        if (ps && !ps.IsAlive())
        {
            ps.gameObject.SetActive(false);
        }
    }
}
