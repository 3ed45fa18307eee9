/*
 * Moves a flag image vertically, with flagValue1 as the speed in units per second and operation
 * choosing upward (1) or downward (2) movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlagAnimationScript : MonoBehaviour
{

    private int operation { get; set; }
    public RawImage flag1;
    public float flagValue1;

    // Use this for initialization
    void Start()
    {
        operation = 1;
        flagValue1 = 64;
    }

    // Update is called once per frame
    void Update()
    {
        switch (operation)
        {
            case 1:
                flag1.transform.position = new Vector3(flag1.transform.position.x, flag1.transform.position.y + Time.deltaTime * flagValue1, flag1.transform.position.z);
                Debug.Log(flag1.transform.position.y);
                // The speed is halved every frame, so the rise slows quickly: 64, 32, 16 and so
                // on.
                flagValue1 = flagValue1 / 2;
                // Switching to downward movement requires flagValue1 above 205; case 2 switches
                // back once it falls below 195.
                if (flagValue1 > 205)
                {
                    operation = 2;
                }
                break;
            case 2:
                flag1.transform.position = new Vector3(flag1.transform.position.x, flag1.transform.position.y - Time.deltaTime * flagValue1, flag1.transform.position.z);
                Debug.Log(flag1.transform.position.y);
                if (flagValue1 < 195)
                {
                    operation = 1;
                }
                break;

        }

    }
}
