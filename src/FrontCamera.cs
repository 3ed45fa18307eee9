/*
 * Chase camera that each frame eases toward the target's yaw and raised height, stays distance
 * units back and looks at the target; endRace switches to a closer view at a fixed yaw.
 */
using UnityEngine;

public class FrontCamera : MonoBehaviour {
	
	[SerializeField]
	private Transform target { get; set; }
	
	[SerializeField]
	private float rotationDamping;
	
	[SerializeField]
	private float heightDamping;
	
	[SerializeField]
	public float distance = 10f;
	
	[SerializeField]
	public float height = 5f;
	
	private bool changeCamera { get; set; }
	
	void Start()
	{
		changeCamera = false;
	}
	
	void LateUpdate()
	{
		// Does nothing until setTarget has supplied a transform.
		if(!target)
			return;
		
		float wantedRotation = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotation = transform.eulerAngles.y + 180;
		float currentHeight = transform.position.y;
		
		// Damping times frame time is the blend fraction: damping 3 at 0.02 s moves 6% of the way
		// per frame.
		currentRotation = Mathf.LerpAngle (currentRotation, wantedRotation, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// After endRace, the eased yaw is ignored.
		Quaternion currentRot = changeCamera ? Quaternion.Euler (0f, 180f, 0f) : Quaternion.Euler (0f, currentRotation, 0f);
		transform.position = target.position;
		transform.position -= (currentRot * Vector3.forward) * distance;
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		
		transform.LookAt (target);
	}
	
	public void endRace() {
		distance = 3f;
		height = 2f;
		changeCamera = true;
	}
	
	public void setTarget (Transform target) {
		this.target = target;
	}
	
}
