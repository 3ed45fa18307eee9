/*
 * Holds one public float, timeToDestroy, set per instance in the Inspector.
 */
using UnityEngine;

public class ObjectSystemDestroyer : MonoBehaviour
{

	public float timeToDestroy;
	
}
