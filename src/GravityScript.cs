using UnityEngine;

/// <summary>
/// Pulls the rigidbody toward the world origin with a force that grows with distance and mass.
/// </summary>
public class GravityScript : MonoBehaviour {

	public float agField;
	public float floatHeight = 0;
	public Vector3 buoyancyCentreOffset1;
	public float bounceDamp = 0;
	public RaycastHit hit1;
	private bool ray1;
	private float forceFactor1;
	private Vector3 actionPoint1;
	public float AGfactor = 1f;
	public Transform t1;
	public int x;
	public int y;
	public int z;
	Vector3 vec;

	// Use this for initialization
	void Start () {
		// vec is only stored here and is read nowhere else in this class.
		vec = Physics.gravity;
	}
	
	// Applied each physics step, so the total push does not depend on the frame rate.
	void FixedUpdate () {
		transform.GetComponent<Rigidbody>().AddForce(-transform.position * transform.GetComponent<Rigidbody>().mass);

	}

	void OnCollisionEnter(Collision collision){
		if(collision.transform.tag.Equals("Track")){
			// On first touching a Track object, adds one extra pull toward the integer point (x,
			// y, z), scaled by distance and mass.
			transform.GetComponent<Rigidbody>().AddForce(-new Vector3(transform.position.x - x,transform.position.y - y,transform.position.z - z) * transform.GetComponent<Rigidbody>().mass);
		}
	}
}
