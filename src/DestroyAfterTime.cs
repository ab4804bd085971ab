/*
 * Destroys the object it sits on two seconds after it wakes.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {
    void Awake() {
		Destroy(gameObject, 2);
	}
}
