/*
 * Spins the object about world y at 200 degrees per second, resetting the stored angle to 0 once
 * it passes 360.
 */
using UnityEngine;

public class RotationKnifeScript : MonoBehaviour
{
    private float rotationSensitivity = 200.0f;
    private float angle { get; set; }

    void Start()
    {
        angle = 0;
    }

    void Update()
    {
        angle += rotationSensitivity * Time.deltaTime;
        transform.eulerAngles = new Vector3(0, angle, 0);
        angle = angle > 360 ? 0 : angle;

    }
}
