/*
 * Slides the end-of-race result panels in one after another: the position panel from the right,
 * then the cash panel, then the time panel, and finally shrinks the new-record seal. The enable
 * flags form a chain, so each stage starts only after the previous one reaches its target. Start
 * places each panel at its starting offset.
 */
using UnityEngine;

public class FinalRaceAnimationScript : MonoBehaviour
{

    private Transform positionComponent;
    private bool enablePositionComponent;

    private Transform cashComponent;
    private bool enableCashComponent;

    private Transform timeComponent;
    private bool enableTimeComponent;

    private Transform seal;
    private bool enableSeal;
    // Use this for initialization
    void Start()
    {
        enablePositionComponent = true;
        enableCashComponent = false;
        enableTimeComponent = false;
        enableSeal = false;

        positionComponent = transform.Find("PositionComponent");
        cashComponent = transform.Find("CashComponent");
        timeComponent = transform.Find("TimeComponent");
        // The seal is a child of the time panel, so it slides in together with it.
        seal = timeComponent.Find("NewRecord");
        // The position panel starts 1920 units to the right and moves at 4000 per second, so it
        // reaches 0 in about 0.48 s, where it is snapped.
        positionComponent.localPosition = new Vector3(1920, positionComponent.localPosition.y, positionComponent.localPosition.z);
        cashComponent.localPosition = new Vector3(1000, cashComponent.localPosition.y, cashComponent.localPosition.z);
        timeComponent.localPosition = new Vector3(1000, timeComponent.localPosition.y, timeComponent.localPosition.z);
        seal.localScale = new Vector2(0.425f,0.425f);
       
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.gameObject.activeSelf)
        {
            if (enablePositionComponent)
            {
                if (positionComponent.localPosition.x > 0)
                    positionComponent.localPosition -= new Vector3(Time.deltaTime * 4000, 0, 0);
                else
                {
                    positionComponent.localPosition = new Vector3(0, positionComponent.localPosition.y, positionComponent.localPosition.z);
                    enablePositionComponent = false;
                    enableCashComponent = true;
                    enableTimeComponent = false;
                }
            }

            if (enableCashComponent)
            {
                // The cash panel moves from 1000 toward -1049 at 1500 per second, about 1.4 s, and
                // is not snapped at the end.
                if (cashComponent.localPosition.x > -1049)
                    cashComponent.localPosition -= new Vector3(Time.deltaTime * 1500, 0, 0);
                else
                {
                    enablePositionComponent = false;
                    enableCashComponent = false;
                    enableTimeComponent = true;
                }
            }

            if (enableTimeComponent)
            {
                if (timeComponent.localPosition.x > 0)
                    timeComponent.localPosition -= new Vector3(Time.deltaTime * 1500, 0, 0);
                else
                {
                    enablePositionComponent = false;
                    enableCashComponent = false;
                    enableTimeComponent = false;
                    enableSeal = true;
                }
            }

            if (enableSeal)
            {
                // The seal shrinks by 1 per second from 0.425 to 0.185, about 0.24 s, and is then
                // snapped; assigning a Vector2 sets the z scale to 0.
                if (seal.localScale.x >= 0.185f)
                    seal.localScale -= new Vector3(Time.deltaTime, Time.deltaTime);
                else
                {
                    enableSeal = false;
                    seal.localScale = new Vector2(0.185f, 0.185f);
            }
                }
        }
    }
}
