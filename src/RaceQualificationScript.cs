/*
 * Plays the same three-phase results-screen animation as RaceQualificationMultiplayerScript but
 * fills in no names. OnEnable finds the children by name, hides them or sets them transparent, and
 * sets step1. Update then uses the shared time counter to widen the red line, shrink the position
 * texts to their resting size, wait 0.6 s, and fade in the title and four rows before showing
 * Click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RaceQualificationScript : MonoBehaviour {
    /// <summary>
    /// Phase flags: step1 drives the red line, step2 the text shrink and step3 the fade. OnEnable
    /// and each transition leave at most one of them true.
    /// </summary>
    bool step1;
    bool step2;
    bool step3;

    Transform redLine;
    Transform position;
    Transform positionOrder;
    Transform place;
    Transform title;

    Transform position1;
    Transform position2;
    Transform position3;
    Transform position4;
    Transform click;

    /// <summary>
    /// Seconds since the current phase began. It is reset to 0 on each phase change, which holds
    /// back the next phase's check until the following frame.
    /// </summary>
    float time;

	/// <summary>
	/// Empty; all setup happens in OnEnable so that it repeats on every enable.
	/// </summary>
	void Start () {
        
	}
	
	/// <summary>
	/// Resets the whole sequence each time the panel is enabled. Find returns null for a missing
	/// child and the calls after it then throw, so these child names must exist.
	/// </summary>
	void OnEnable()
    {
        redLine = transform.Find("RedLine");
        position = transform.Find("PositionText");
        positionOrder = transform.Find("PositionOrderText");
        place = transform.Find("PlaceText");
        title = transform.Find("Title");
        position1 = transform.Find("Position1");
        position2 = transform.Find("Position2");
        position3 = transform.Find("Position3");
        position4 = transform.Find("Position4");
        click = transform.Find("Click");

        step1 = true;
        step2 = false;
        step3 = false;

        // A width of 0 is the start of phase one, which grows x to 1.
        redLine.localScale = new Vector3(0, 1, 1);
        
        position.gameObject.SetActive(false);
        positionOrder.gameObject.SetActive(false);
        place.gameObject.SetActive(false);
        click.gameObject.SetActive(false);
        
        // Only the title's alpha ends the fade, so all faded elements must start together at 0.
        title.GetComponent<CanvasRenderer>().SetAlpha(0);

        // Each row needs at least three children, or GetChild throws.
        position1.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(0);
        position1.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(0);
        position1.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(0);
        position2.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(0);
        position2.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(0);
        position2.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(0);
        position3.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(0);
        position3.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(0);
        position3.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(0);
        position4.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(0);
        position4.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(0);
        position4.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(0);

        position1.GetComponent<CanvasRenderer>().SetAlpha(0);
        position2.GetComponent<CanvasRenderer>().SetAlpha(0);
        position3.GetComponent<CanvasRenderer>().SetAlpha(0);
        position4.GetComponent<CanvasRenderer>().SetAlpha(0);

        time = 0;
    }

    void Update()
    {
        // Added before the checks, so time > 0 holds on the first frame with a positive deltaTime.
        time += Time.deltaTime;
        
        if (step1 && time > 0)
        {
            // Grows at 3 units per second: about 0.05 per frame at 60 fps, reaching 1 in roughly
            // 20 frames.
            if (redLine.localScale.x < 1)
            {
                redLine.localScale = new Vector3(redLine.localScale.x + Time.deltaTime * 3, 1, 1);
            }
            else
            {
                // Snaps away the final overshoot, for example 0.98 + 0.05 = 1.03 becomes 1.
                redLine.localScale = new Vector3(1, 1, 1);
                step1 = false;
                step2 = true;
                step3 = false;

                position.gameObject.SetActive(true);
                positionOrder.gameObject.SetActive(true);
                place.gameObject.SetActive(true);

                // Enlarged starting sizes that phase two shrinks: 3 for the position texts and
                // 2.12 for place.
                position.localScale = new Vector3(3, 3, 3);
                positionOrder.localScale = new Vector3(3, 3, 3);
                place.localScale = new Vector3(2.12f, 2.12f, 2.12f);

                time = 0;
            }
        }

		if (step2 && time > 0)
        {
			// Runs until position drops from 3 to 1.88, a change of 1.12 taking about 0.19 s at 6
			// units per second. place shrinks from its own scale by the same amount, from 2.12 to
			// about 1.0. positionOrder takes its value from position's already updated scale.
			if (position.localScale.x > 1.88)
            {
                position.localScale = new Vector3(position.localScale.x - Time.deltaTime * 6, position.localScale.y - Time.deltaTime * 6, 1);
                positionOrder.localScale = new Vector3(position.localScale.x - Time.deltaTime * 6, position.localScale.y - Time.deltaTime * 6, 1);
                place.localScale = new Vector3(place.localScale.x - Time.deltaTime * 6, place.localScale.y - Time.deltaTime * 6, 1);
            }
            else
            {
                // Final sizes: 1.88 for the position texts and 1 for place, with z set to 1.
                position.localScale = new Vector3(1.88f, 1.88f, 1);
                positionOrder.localScale = new Vector3(1.88f, 1.88f, 1);
                place.localScale = new Vector3(1, 1, 1);
                step2 = false;
                step3 = true;
                time = 0;
            }
        }

        // Waits 0.6 s after phase two before fading.
        if (step3 && time > 0.6f)
        {
			// Alpha rises by deltaTime per frame, so the fade takes about one second. Only the
			// title is tested; the others stay in step because all of them start at 0.
			if (title.GetComponent<CanvasRenderer>().GetAlpha() < 1 )
            {
                title.GetComponent<CanvasRenderer>().SetAlpha(title.GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position1.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(position1.GetChild(0).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position1.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(position1.GetChild(1).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position1.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(position1.GetChild(2).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position2.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(position2.GetChild(0).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position2.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(position2.GetChild(1).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position2.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(position2.GetChild(2).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position3.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(position3.GetChild(0).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position3.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(position3.GetChild(1).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position3.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(position3.GetChild(2).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position4.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(position4.GetChild(0).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position4.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(position4.GetChild(1).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position4.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(position4.GetChild(2).GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position1.GetComponent<CanvasRenderer>().SetAlpha(position1.GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position2.GetComponent<CanvasRenderer>().SetAlpha(position2.GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position3.GetComponent<CanvasRenderer>().SetAlpha(position3.GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
                position4.GetComponent<CanvasRenderer>().SetAlpha(position4.GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);
            }
            else
            {
                // Clamps any overshoot to exactly 1.
                title.GetComponent<CanvasRenderer>().SetAlpha(1);
                position1.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(1);
                position1.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(1);
                position1.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(1);
                position2.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(1);
                position2.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(1);
                position2.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(1);
                position3.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(1);
                position3.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(1);
                position3.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(1);
                position4.GetChild(0).GetComponent<CanvasRenderer>().SetAlpha(1);
                position4.GetChild(1).GetComponent<CanvasRenderer>().SetAlpha(1);
                position4.GetChild(2).GetComponent<CanvasRenderer>().SetAlpha(1);
                position1.GetComponent<CanvasRenderer>().SetAlpha(1);
                position2.GetComponent<CanvasRenderer>().SetAlpha(1);
                position3.GetComponent<CanvasRenderer>().SetAlpha(1);
                position4.GetComponent<CanvasRenderer>().SetAlpha(1);

                // step3 is not cleared, so this branch reruns whenever time passes 0.6 s again,
                // reapplying full alpha and keeping Click active.
                time = 0;
                click.gameObject.SetActive(true);
            }
        }
    }
}
