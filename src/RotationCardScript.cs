using UnityEngine;

public class RotationCardScript : MonoBehaviour {
    private int cardPosition
    {
        get;
        set;
    }

    private bool enable;
    private float limitA;
    private float limitB;
    private float time;
    // Use this for initialization
    void Start () {
        // Starting slightly below zero delays every card, including card 0, by a moment before
        // moving.
        time = - 0.1f;
        enable = true;
        transform.localEulerAngles = new Vector3(0,0,270);
    }
	
	// Update is called once per frame
	void Update () {

        // time rises 10 per second, so card n starts 0.1 s after card n-1, which staggers the
        // fan-out.
        if (time > cardPosition)
        {
            
            // Target angle for card n is 300 + 10n, wrapped into 0..360 with 0 kept as 360; for
            // example card 2 gives 320 and card 6 gives 360.
            limitA = cardPosition * 10 - 10 + 310;
            limitA = limitA >= 360 ? limitA - 360 : limitA;
            limitA = limitA == 0 ? 360 : limitA;

            // Lower edge of the stop window, 10 degrees below limitA; card 2 stops between 310 and
            // 320.
            limitB = cardPosition * 10 - 10 + 300;
            limitB = limitB >= 360 ? limitB - 360 : limitB;


            if (enable)
            {
                // Higher positions turn faster, 450 + 10n degrees a second, so they catch up to
                // their farther targets.
                float step = Time.deltaTime * ((cardPosition * 10) + 450);
                // Snaps to the target once inside the window, or once this frame's step would carry
                // it past the target, and stops for good; enable is never set again.
                if ((transform.localEulerAngles.z <= limitA && transform.localEulerAngles.z > limitB) || Mathf.Repeat(transform.localEulerAngles.z - limitA, 360) < step)
                {
                    transform.localEulerAngles = new Vector3(0,0,limitA);
                    limitA = limitA + 20;
                    enable = false;
                }
                else
                {
                    transform.Rotate(0, 0, -step);
                }
            }
        }

        time = time + 10 * Time.deltaTime;
    }

    public void setPosition(int cardPosition)
    {
        this.cardPosition = cardPosition;
    }
}
