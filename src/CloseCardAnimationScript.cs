/*
 * After play is called, shrinks x and y scale by one unit per second while adding 5 degrees on
 * each axis every frame, and deactivates the object once x scale reaches zero.
 */
using UnityEngine;

public class CloseCardAnimationScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        close = false;
    }
	
	// Update is called once per frame
	void Update () {
        if (close)
        {
            transform.localScale -= new Vector3(Time.deltaTime, Time.deltaTime);
            transform.localEulerAngles += new Vector3(5, 5, 5);
            if (transform.localScale.x <= 0)
            {
                transform.gameObject.SetActive(false);
            }
        }
	}

    bool close;

    public void play()
    {
        close = true;
    }
}
