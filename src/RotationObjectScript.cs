/*
 * Each frame, rotates the object about every enabled local axis at speed degrees per second. A
 * speed left at 0 becomes 15 in Start.
 */
using UnityEngine;

public class RotationObjectScript : MonoBehaviour
{
    public bool x;
    public bool y;
    public bool z;
    public float speed;

    void Start()
    {
        if (speed == 0)
        {
            speed = 15;
        }
    }

    void Update()
    {
        if (x)
        {
            this.transform.Rotate(Time.deltaTime * speed, 0, 0);
        }
        if (y)
        {
            this.transform.Rotate(0, Time.deltaTime * speed, 0);
        }
        if (z)
        {
            this.transform.Rotate(0, 0, Time.deltaTime * speed);
        }
    }
}
