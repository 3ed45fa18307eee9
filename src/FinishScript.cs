/*
 * Zooms the object in from ten times its size, undershoots below 0.4, then eases back up and holds
 * it at scale 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishScript : MonoBehaviour
{

    float time;
    float scaleValue;
    bool minimumScale, normalScale;
    int regulate;

    // Use this for initialization
    void Start()
    {
        minimumScale = false;
        normalScale = false;

        time = 0;
        scaleValue = 1;
        transform.localScale = new Vector3(10, 10, 10);
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;

        if (!minimumScale)
        {
            // The step is per frame and scaled by Time.timeScale rather than deltaTime; at
            // timeScale 1 it shrinks 0.125 per frame and gets below 0.4 after 77 frames.
            scaleValue = transform.localScale.x - Time.timeScale / 8;
            transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);

            if (transform.localScale.x < 0.4f)
            {
                minimumScale = true;
            }
        }
        else if (!normalScale)
        {
            // Grows ten times more slowly, 0.0125 per frame, taking about 50 frames to get from
            // 0.375 back past 1.
            scaleValue = transform.localScale.x + (Time.timeScale / 80);
            transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);

            if (transform.localScale.x > 1)
            {
                normalScale = true;
            }
        }
        else
        {
            scaleValue = 1;
            transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);

        }


    }


    IEnumerator animation()
    {
        yield return new WaitForEndOfFrame();
    }
}
