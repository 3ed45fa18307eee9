using UnityEngine;
using UnityEngine.SceneManagement;

public class CloseButtonScript : MonoBehaviour {

    public Transform sound;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void closeButton()
    {
        // Each call spawns a new copy of sound at this button's position and rotation.
        Instantiate(sound, transform.position, transform.rotation);
    }
}
