/*
 * Pulses the object's scale four times and then hides it. Each pulse grows the scale by 2 per
 * second until x passes a peak, then shrinks it by 5 per second until x drops below 1. The scale
 * is then snapped to 1, and the stepNN flags hand over to the next pulse. The stepRevNN flags mark
 * that the current pulse has peaked and is shrinking.
 */
using UnityEngine;

public class FinalLapAnimationScript : MonoBehaviour
{

    /// <summary>
    /// The stepNN flags pick which of the four pulses is running; the stepRevNN flags record
    /// whether that pulse has already peaked.
    /// </summary>
    private bool step01, step02, step03, step04;
    private bool stepRev01, stepRev02, stepRev03,stepRev04;

    void Start()
    {
        step01 = true;
        step02 = false;
        step03 = false;
        step04 = false;

        stepRev01 = false;
        stepRev02 = false;
        stepRev03 = false;
        stepRev04 = false;
        
        transform.localScale = new Vector3(1, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (step01)
        {
            // Example: the first pulse grows from 1 past 1.6 in about 0.3 s, then falls back below
            // 1 in about 0.12 s.
            if (stepRev01)
            {
                transform.localScale -= new Vector3(5*Time.deltaTime, 5*Time.deltaTime, 5 * Time.deltaTime);
                if (transform.localScale.x < 1)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                    step01 = false;
                    step02 = true;
                }
                
            }
            else
            {
                transform.localScale += new Vector3(2 * Time.deltaTime, 2 * Time.deltaTime, 2 * Time.deltaTime);
            }


            // The peak check runs after the scale change, so it can set stepRev01 in the same
            // frame the peak is crossed; once set, the flag stays true for the rest of this pulse.
            if (transform.localScale.x > 1.6f)
            {
                stepRev01 = true;
            }
        }
        else if (step02)
        {
            if (stepRev02)
            {
                transform.localScale -= new Vector3(5 * Time.deltaTime, 5 * Time.deltaTime, 5 * Time.deltaTime);
                if (transform.localScale.x < 1)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                    step02 = false;
                    step03 = true;
                }

            }
            else
            {
                transform.localScale += new Vector3(2 * Time.deltaTime, 2 * Time.deltaTime, 2 * Time.deltaTime);
            }


            // The second and third pulses peak lower, at 1.2; the last one peaks higher, at 1.8.
            if (transform.localScale.x > 1.2f)
            {
                stepRev02 = true;
            }
        }
        else if (step03)
        {
            if (stepRev03)
            {
                transform.localScale -= new Vector3(5 * Time.deltaTime, 5 * Time.deltaTime, 5 * Time.deltaTime);
                if (transform.localScale.x < 1)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                    step03 = false;
                    step04 = true;
                }

            }
            else
            {
                transform.localScale += new Vector3(2 * Time.deltaTime, 2 * Time.deltaTime, 2 * Time.deltaTime);
            }


            if (transform.localScale.x > 1.2f)
            {
                stepRev03 = true;
            }
        }
        else if (step04)
        {
            if (stepRev04)
            {
                transform.localScale -= new Vector3(5 * Time.deltaTime, 5 * Time.deltaTime, 5 * Time.deltaTime);
                if (transform.localScale.x < 1)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                    step04 = false;
                    // Deactivating the object stops Update, which ends the effect with the scale
                    // back at 1.
                    transform.gameObject.SetActive(false);
                    
                }

            }
            else
            {
                transform.localScale += new Vector3(2* Time.deltaTime, 2 * Time.deltaTime, 2 * Time.deltaTime);
            }


            if (transform.localScale.x > 1.8f)
            {
                stepRev04 = true;
            }
        }
    }

}
