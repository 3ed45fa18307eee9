/*
 * Each frame after upHelicopter is called, the object climbs at 5 units per second to 10 units
 * above its starting height, then sinks at 2 units per second back to that height. Dust emission
 * goes to 0 once the object is at or above the helper transform and back to 15 when it is at or
 * below it.
 */
using UnityEngine;

public class HelicopterScript : MonoBehaviour
{
    float height;
    public ParticleSystem dust;
    bool up;
    public Transform helper;
    float originalY;

    void Start()
    {
        height = transform.position.y;
        originalY = height;
        up = false;
    }

    void Update()
    {
        var dustEmission = dust.emission;
        if (up && transform.position.y < height + 10)
        {
            transform.position += new Vector3(0, Time.deltaTime * 5, 0);
            if (transform.position.y >= helper.position.y)
            {
                dustEmission.rateOverTime = 0;
            }
            // Clearing up at the top hands control to the descent branch on the next frame.
            if (transform.position.y >= (height+10)) {
                up = false;
            }
        }
        else
        {
            if (transform.position.y <= height)
            {

                // This snaps exactly to the starting height, so an overshooting descent step
                // doesn't leave the object below it.
                transform.position = new Vector3(transform.position.x, height, transform.position.z);
            }
            else
            {
                transform.position -= new Vector3(0, Time.deltaTime * 2, 0);
                if (transform.position.y <= helper.position.y)
                {
                    dustEmission.rateOverTime = 15;
                }
            }
            

        }
    }
  public void upHelicopter()
    {
        up = true;
    }    
}
