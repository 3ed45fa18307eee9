/*
 * Pins chosen axes of this object's world position to where it stood at Start. Each frame it reads
 * the current position, overwrites only the frozen components and writes the result back, so
 * movement on the other axes is kept.
 */
using UnityEngine;

public class DontMove : MonoBehaviour {
    public bool FreezeX;
    public bool FreezeY;
    public bool FreezeZ;
    Vector3 myOriginalPos;

    // Use this for initialization
    private void Start () {
        myOriginalPos = transform.position;
	}
	
	// Update is called once per frame
	private void Update () {
        // Example: with a start position of (2, 0, 5) and only FreezeY set, a move to (3, 1, 5)
        // becomes (3, 0, 5).
        Vector3 currentPosition = transform.position;
        if(FreezeX)
        {
            currentPosition.x = myOriginalPos.x;

        }
        if (FreezeY)
        {
            currentPosition.y = myOriginalPos.y;

        }
        if (FreezeZ)
        {
            currentPosition.z = myOriginalPos.z;
        }
        transform.position = currentPosition;
	}
}
