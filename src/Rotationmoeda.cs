/*
 * Start sets angle to 0 and sets rotationSensitivity back to 10, replacing any value set in the
 * Inspector.
 */
using UnityEngine;

public class Rotationmoeda : MonoBehaviour
{
    public float rotationSensitivity = 10.0f;
    private float angle { get; set; }

    void Start()
    {

        angle = 0;
        rotationSensitivity = 10.0f;
    }

    void Update()
    {



    }
}
