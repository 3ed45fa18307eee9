/*
 * When this object is clicked, it spawns destroyedVersion at its own position and rotation and
 * then removes itself.
 */
using UnityEngine;

public class Destruction : MonoBehaviour {
    public GameObject destroyedVersion;
	
	private void OnMouseDown()
    {
        Instantiate(destroyedVersion, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
