/*
 * Slides the object along local x at 3 units per second between -large and +large around 0. It
 * starts toward -large and reverses once it passes a bound.
 */
using UnityEngine;

public class RoadMoveScript : MonoBehaviour {
	public float large;
	private bool side;
	private float  min;
	private float max;
	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
		min = transform.localPosition.x - large;
		max = transform.localPosition.x + large;
	}
	
	// Update is called once per frame
	void Update () {
		// The bound is checked before the move, so the object overshoots each bound by up to one
		// frame's step.
		if (side) {
			if (transform.localPosition.x > max) {
				side = false;
			}
			transform.localPosition = new Vector3 (transform.localPosition.x + Time.deltaTime * 3, transform.localPosition.y, transform.localPosition.z);
		} else {
			if (transform.localPosition.x < min) {
				side = true;
			}
			transform.localPosition = new Vector3 (transform.localPosition.x - Time.deltaTime * 3, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
