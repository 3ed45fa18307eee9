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

			// This uses the quaternion y components scaled by 360. For example, 0.5 and 0.25 give
			// a 90 degree turn.
			float angle = other.transform.rotation.y * 360  - transform.rotation.y * 360 ;
			transform.parent.parent.Rotate (new Vector3(0, angle, 0));
			transform.parent.parent.Translate (new Vector3(0, 0, 0));
		}
	}
}
