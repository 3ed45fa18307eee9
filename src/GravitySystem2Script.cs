/*
 * While this body stays inside a trigger tagged Helper, the acceleration x, y and z are read from
 * that collider's GravityValuesScript and applied each physics step, ignoring mass.
 */
using UnityEngine;

public class GravitySystem2Script : MonoBehaviour {
	private float angle;
	private Vector3 objFwd;
	private float angleA;
	private float angleB;
	private float sign;

	private float x = 0.0001f;
	private float y = 0.0001f;
	private float z = 0.0001f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerStay(Collider other){ 
		if (other.tag.Equals ("Helper")) {
			x = other.GetComponent<GravityValuesScript>().x;
			y = other.GetComponent<GravityValuesScript>().y;
			z = other.GetComponent<GravityValuesScript>().z;

			transform.GetComponent<Rigidbody> ().AddForce (x, y, z, ForceMode.Acceleration);  

		}
	}
}
