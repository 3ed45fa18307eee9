using UnityEngine;

public class ClickEnableScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

        
	}
	
	// Update is called once per frame
	void Update () {
    
	}

    /// <summary>
    /// Public so UI events can show or hide this object.
    /// </summary>
    public void enable()
    {
        transform.gameObject.SetActive(true);
    }
    public void disable()
    {
        transform.gameObject.SetActive(false);
    }
}
