using UnityEngine;

public class AlternateLightScript : MonoBehaviour {

    float time;

	// Use this for initialization
	void Start () {
        time = 0;
	}
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        // The light toggles about every 0.1 s. Time beyond 0.1 is dropped, so at low frame rates
        // the blink slows to one toggle per frame.
        if (time > 0.1f)
        {
            Light light = transform.GetComponent<Light>();
            light.enabled = !light.enabled;
            time = 0;
        }
    }
}
