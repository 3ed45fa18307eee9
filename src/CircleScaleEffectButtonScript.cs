/*
 * After play is called, grows x and y scale by 1.5 per second; once x reaches 1.6 the scale snaps
 * to (1, 1, 0) and growth stops until play is called again.
 */
using UnityEngine;

public class CircleScaleEffectButtonScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        enable = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (enable)
        {
            transform.localScale += new Vector3(1.5f * Time.deltaTime, 1.5f * Time.deltaTime, 0);
            if (transform.localScale.x >= 1.6f)
            {
                enable = false;
                transform.localScale = new Vector3(1, 1,0);
            }
        }
	}

    bool enable;

    public void play()
    {
        enable = true;
    }
}
