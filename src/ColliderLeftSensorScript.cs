using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class ColliderLeftSensorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Only untagged triggers count. Each one turns the grandparent 30 degrees around Y.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("Untagged")) {
			transform.parent.parent.Rotate (new Vector3(0, 30, 0));
		}
	}
}
