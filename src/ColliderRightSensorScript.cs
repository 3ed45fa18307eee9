using UnityEngine;

public class ColliderRightSensorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("Untagged")) {

			// Turns by the difference of the two yaw angles, which lines the car up with the
			// barrier.
			float angle = other.transform.eulerAngles.y - transform.eulerAngles.y;
			transform.parent.parent.Rotate (new Vector3(0, angle, 0));
		}
	}
}
