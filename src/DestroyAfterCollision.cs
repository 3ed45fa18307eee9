/*
 * Destroys this object delay seconds after a Car-tagged collision.
 */
using UnityEngine;

public class DestroyAfterCollision : MonoBehaviour {

	public float delay;

	void OnCollisionEnter(Collision collision) {
		if (collision.transform.tag.Equals ("Car")) {
			Destroy (gameObject, delay);
		}

	}
}
