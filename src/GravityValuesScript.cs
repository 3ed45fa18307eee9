/*
 * Holds three per-axis values limited to -40..40 in the Inspector, plus a skid flag.
 */
using UnityEngine;

public class GravityValuesScript : MonoBehaviour
{
    [Range(-40, 40)]
    public float x;
    [Range(-40, 40)]
    public float y;
    [Range(-40, 40)]
    public float z;
    public bool skid;
}
