using UnityEngine;

/// <summary>
/// Moves this object toward reference at a fixed speed each frame without overshooting it.
/// </summary>
public class GoToReferenceScript : MonoBehaviour {
	public Transform reference;
	public float speed;

	// Use this for initialization
	void Start () {
		// A speed of 0 in the inspector falls back to 3000 units per second.
		if (speed == 0) {
			speed = 3000;
		}
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards (transform.position, reference.position, Time.deltaTime * speed);
	}
}
