using UnityEngine;

public class ObjectRotationScript : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Turns 10 degrees per second about Z, clockwise, independent of frame rate.
		transform.Rotate (new Vector3(0, 0, -10) * Time.deltaTime);
	}
}
