using UnityEngine;

public class ColliderStopScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Defining this handler lets Unity deliver collisions here, but the body reacts to none.
	/// </summary>
	void OnCollisionEnter(Collision col){
		
	}
}
