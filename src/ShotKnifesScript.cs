/*
 * Destroys its GameObject once its first child has no children left.
 */
using UnityEngine;

public class ShotKnifesScript : MonoBehaviour
{
	void Start ()
		{
		
		}

	void Update ()
		{
			// Requires at least one child, checked every frame.
			if (gameObject.transform.GetChild (0).childCount == 0) {
				Destroy (gameObject);
			}
		}
}
