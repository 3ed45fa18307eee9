using UnityEngine;

public class RightSensorScript : MonoBehaviour {
	public Transform car;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other)	{
		// Same turn as the central sensor but weaker, about 1.7 degrees at 60 fps.
		transform.parent.parent.Rotate (0, -100 * Time.deltaTime, 0);
	}
}
