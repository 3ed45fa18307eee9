/*
 * Track checkpoint linking to the next one, optionally marking start/finish.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
    public bool isStartFinish;
    public Checkpoint next;
}
