using UnityEngine;

public class WaitAndDestroy : MonoBehaviour {
    public float delay;
    
	// Update is called once per frame
	void Update () {
		// Schedules removal delay seconds later once the object is active in the hierarchy.
		if(gameObject.activeInHierarchy)
        {
            Destroy(gameObject, delay);
        }
	}
}
