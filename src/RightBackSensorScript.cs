using UnityEngine;

public class RightBackSensorScript : MonoBehaviour {
	public Transform car;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Turns the car a little when anything enters the trigger; the angle scales with the frame
	/// time, so one contact at 60 fps turns about 0.33 degrees.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		car.Rotate (0, 20 * Time.deltaTime, 0);
	}
}
