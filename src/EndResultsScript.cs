/*
 * Plays the qualification results screen as a chain of timed UI stages driven by Update. A red
 * line stretches in, the position and place texts pop in large and shrink, the title fades in, and
 * then the coin, money and multiplier fade in before the click prompt appears. OnEnable finds
 * every child by name and resets scales, visibility and alpha, so the sequence restarts each time
 * the panel is enabled. The step flags hand control from one stage to the next, and the shared
 * time counter is reset at each handoff.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndResultsScript : MonoBehaviour {

    /// <summary>
    /// While the sequence runs, only one of step1 to step4 is true at a time; all are false once
    /// the click prompt is shown.
    /// </summary>
    private bool step1, step2, step3, step4, step5, step6, step7;


    private Transform redLine, position, place, star1, star2, star3,title,imageCoin, money, click,multiply;
    private float time;

    // Use this for initialization
    void Start () {
       

	}

    private void OnEnable()
    {
        // Transform.Find returns null for a name it cannot find, so renaming any of these children
        // in the hierarchy makes the later accesses fail.
        redLine = transform.Find("RedLine");
        position = transform.Find("PositionText");
        place = transform.Find("PlaceText");
        star1 = redLine.Find("Star1");
        star2 = redLine.Find("Star2");
        star3 = redLine.Find("Star3");

        title=transform.Find("Title");
        imageCoin=transform.Find("Cash").Find("Image");
        money=transform.Find("Cash").Find("Money");
        click=transform.Find("Click");
        multiply=transform.Find("MultiplyMoney");

        step1 = true;
        step2 = false;
        step3 = false;
        step4 = false;

        // A zero x scale hides the line so that step1 can grow it out to full width.
        redLine.localScale = new Vector3(0, 1, 1);

        position.gameObject.SetActive(false);
        place.gameObject.SetActive(false);
        click.gameObject.SetActive(false);

        title.GetComponent<CanvasRenderer>().SetAlpha(0);
        imageCoin.GetComponent<CanvasRenderer>().SetAlpha(0);
        money.GetComponent<CanvasRenderer>().SetAlpha(0);
        multiply.GetComponent<CanvasRenderer>().SetAlpha(0);

        time = 0;

        // Only these two city keys set a title; any other value keeps the title text already on
        // the component.
        if (PPC.GetString("Selected City") == "Chicago")
        {
            title.GetComponent<Text>().text = "GP CHICAGO QUALIFICATION";
        }

        if (PPC.GetString("Selected City") == "NewYork")
        {
            title.GetComponent<Text>().text = "GP NEW YORK QUALIFICATION";
        }
    }


    // Update is called once per frame
    void Update () {

        // Each handoff resets time to 0 and the next stage requires time > 0, so a new stage
        // starts on the following frame rather than the one where the previous stage ended.
        time += Time.deltaTime;
		
		
        if(step1 && time>0)
        {
            
            if ( redLine.localScale.x < 1)
            {
                // Grows 3 units of x scale per second, so going from 0 to 1 takes about a third of
                // a second; any overshoot is clamped to 1 below.
                redLine.localScale = new Vector3(redLine.localScale.x + Time.deltaTime * 3, 1, 1);
            }

            else
            {
                redLine.localScale = new Vector3(1, 1, 1);
                step1 = false;
                step2 = true;
                step3 = false;

                position.gameObject.SetActive(true);
                place.gameObject.SetActive(true);
                position.localScale = new Vector3(3, 3, 3);
                place.localScale = new Vector3(2.12f, 2.12f, 2.12f);
                time = 0;
            }
        }

        if(step2 && time>0)
        {
            
            // Both texts shrink 6 units per second, so position goes from 3 to 1.5 in about 0.25
            // s, after which both are snapped to their resting scales.
            if (position.localScale.x >1.5)
            {
                position.localScale = new Vector3(position.localScale.x - Time.deltaTime *6, position.localScale.y - Time.deltaTime *6, 1);
                place.localScale = new Vector3(place.localScale.x - Time.deltaTime *6, place.localScale.y - Time.deltaTime *6,1);
                
            }

            else
            {
                position.localScale = new Vector3(1.5f,1.5f, 1);
                place.localScale = new Vector3(1, 1, 1);
                step2 = false;
                step3 = true;
                time = 0;
            }
        }
        // Waits 0.3 s after step2 ends before fading the title.
        if(step3 && time>0.3f)
        {
            if(title.GetComponent<CanvasRenderer>().GetAlpha()<1)
            {
                // Alpha rises by 1 per second, so the fade takes about one second.
                title.GetComponent<CanvasRenderer>().SetAlpha(title.GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
            }
            else
            {
                title.GetComponent<CanvasRenderer>().SetAlpha(1);
                step3 = false;
                step4 = true;
                time = 0;
            }
        }
        if (step4 && time >0 )
        {
            if (imageCoin.GetComponent<CanvasRenderer>().GetAlpha() < 1)
            {
                imageCoin.GetComponent<CanvasRenderer>().SetAlpha(imageCoin.GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                 money.GetComponent<CanvasRenderer>().SetAlpha(money.GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                multiply.GetComponent<CanvasRenderer>().SetAlpha(money.GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
            }
            else
            {
               
                imageCoin.GetComponent<CanvasRenderer>().SetAlpha(1);
                money.GetComponent<CanvasRenderer>().SetAlpha(1);
               multiply.GetComponent<CanvasRenderer>().SetAlpha(1);
               
                step4 = false;
                time = 0;
                // This is the last stage; nothing further happens in Update until OnEnable resets
                // the flags.
                click.gameObject.SetActive(true);
            }
        }
    }
}
