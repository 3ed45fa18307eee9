/*
 * Destroys this barrier ten seconds after start, on the server only.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MBarrierController : NetworkBehaviour {

	// Use this for initialization
	void Start () {
        if (isServer) {
            Destroy(gameObject, 10);
        }
	}
}
