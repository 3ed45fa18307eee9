using UnityEngine;

/// <summary>
/// Has no fields or logic. Start and Update are both empty.
/// </summary>
public class FireExplosion : MonoBehaviour {

    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
