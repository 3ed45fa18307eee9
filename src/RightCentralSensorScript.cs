using UnityEngine;

public class RightCentralSensorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other) {
		// Rotates the grandparent, assumed to be the car, by a negative yaw scaled by frame time;
		// about 2.8 degrees at 60 fps.
		transform.parent.parent.Rotate (0, -170 * Time.deltaTime, 0);
	}
}
