/*
 * Plays a timed reveal of a results panel each time its object is enabled. OnEnable finds the
 * named children, hides or collapses them, and arms the first of four steps. Update then runs the
 * steps in order: the red line stretches, the position texts shrink from an enlarged size, the
 * title and four position rows fade in, and the three buttons fade in before Click is shown. The
 * four flags and the shared time counter link the steps, and time is reset to zero at each
 * hand-off so that each step's delay counts from the end of the step before it.
 */
using UnityEngine;

public class GPQualificationScript : MonoBehaviour {

	/// <summary>
	/// These flags pass control along as step1 → step2 → step3 → step4, with one step handing over
	/// to the next, and all four are false once the reveal ends.
	/// </summary>
	private bool step1 = false;
	private bool step2 = false;
	private bool step3 = false;
	private bool step4 = false;

	private Transform redLine;
	private Transform position;
	private Transform positionOrder;
	private Transform place;
	private Transform title;
	private Transform position1;
	private Transform position2;
	private Transform position3;
	private Transform position4;
	private Transform nextRace;
	private Transform home;
	private Transform retry;

	private Transform click;

	/// <summary>
	/// Holds the seconds since the current step began, and the delays of step3 (0.6 s) and step4
	/// (0.5 s) are measured against it.
	/// </summary>
	float time;

	// Use this for initialization
	void Start () {

	
	}

	void OnEnable(){

		// Find matches direct children by exact name, and a missing child returns null, which
		// fails later when its scale or CanvasRenderer is used.
		redLine = transform.Find ("RedLine");
		position = transform.Find ("PositionText");
		positionOrder = transform.Find ("PositionOrderText");
		place = transform.Find ("PlaceText");
		title = transform.Find ("Title");
		position1 = transform.Find ("Position1");
		position2 = transform.Find ("Position2");
		position3 = transform.Find ("Position3");
		position4 = transform.Find ("Position4");
		nextRace = transform.Find ("NextRace");
		home = transform.Find ("Home");
		click = transform.Find ("Click");
		retry = transform.Find ("Retry");

		// The steps are re-armed here, so the whole reveal replays each time the object is enabled
		// again.
		step1 = true;
		step2 = false;
		step3 = false;
		step4 = false;

		// A zero x scale collapses the line horizontally, and step1 then grows it back to full
		// width.
		redLine.localScale = new Vector3(0, 1, 1);
		position.gameObject.SetActive(false);
		positionOrder.gameObject.SetActive(false);
		place.gameObject.SetActive(false);
		click.gameObject.SetActive(false);

		title.GetComponent<CanvasRenderer> ().SetAlpha (0);

		// Each position row needs at least three children with a CanvasRenderer, or GetChild
		// throws.
		position1.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (0);
		position1.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (0);
		position1.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (0);

		position2.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (0);
		position2.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (0);
		position2.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (0);

		position3.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (0);
		position3.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (0);
		position3.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (0);

		position4.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (0);
		position4.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (0);
		position4.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (0);
	
		position1.GetComponent<CanvasRenderer> ().SetAlpha (0);
		position2.GetComponent<CanvasRenderer> ().SetAlpha (0);
		position3.GetComponent<CanvasRenderer> ().SetAlpha (0);
		position4.GetComponent<CanvasRenderer> ().SetAlpha (0);

		nextRace.GetComponent<CanvasRenderer> ().SetAlpha (0);
		home.GetComponent<CanvasRenderer> ().SetAlpha (0);
		retry.GetComponent<CanvasRenderer> ().SetAlpha (0);
	
		time = 0;
	}

	// Update is called once per frame
	void Update () {
		// Time keeps adding up after the last step, but with every flag false nothing more runs.
		time += Time.deltaTime;

		if (step1 && time > 0) {
			if (redLine.localScale.x < 1) {
				// The line grows by 3 units of scale per second, so it takes about a third of a
				// second; at 60 fps each frame adds about 0.05, which is about 20 frames.
				redLine.localScale = new Vector3 (redLine.localScale.x + Time.deltaTime * 3, 1, 1);
			} else {
				// The last increment can go past 1, so the scale is set back to exactly 1 before
				// the texts are shown.
				redLine.localScale = new Vector3 (1, 1, 1);
				step1 = false;
				step2 = true;
				step3 = false;
				position.gameObject.SetActive(true);
				positionOrder.gameObject.SetActive (true);
				place.gameObject.SetActive (true);

				// The texts start enlarged, with position and positionOrder at 3 and place at
				// 2.12, so that step2 can shrink them into place.
				position.localScale = new Vector3 (3, 3, 3);
				positionOrder.localScale = new Vector3 (3, 3, 3);
				place.localScale = new Vector3 (2.12f, 2.12f, 2.12f);
				time = 0;
			}
		}

		if (step2 && time > 0) {
			// Shrinking at 6 per second from 3 down to 1.88 takes about 0.19 s.
			if (position.localScale.x > 1.88) {
				position.localScale = new Vector3 (position.localScale.x - Time.deltaTime * 6, position.localScale.y - Time.deltaTime * 6, 1);
				positionOrder.localScale = new Vector3 (positionOrder.localScale.x - Time.deltaTime * 6, positionOrder.localScale.y - Time.deltaTime * 6, 1);
				// Place's new size is taken from position's already reduced scale minus one more
				// frame's step, so place follows position rather than its own 2.12 start.
				place.localScale = new Vector3 (position.localScale.x - Time.deltaTime * 6, position.localScale.y - Time.deltaTime * 6, 1);
			} else {
				// The end values are set outright, because the last frame's step can overshoot the
				// 1.88 threshold.
				position.localScale = new Vector3 (1.88f, 1.88f, 1);
				place.localScale = new Vector3 (1, 1, 1);
				step2 = false;
				step3 = true;
				time = 0;
			}

		}

		if (step3 && time > 0.6f) {
			// Only the title's alpha is checked, because every element starts at 0 and gains the
			// same amount each frame, so all of them reach 1 together after about one second.
			if (title.GetComponent<CanvasRenderer> ().GetAlpha () < 1) {
				title.GetComponent<CanvasRenderer> ().SetAlpha (title.GetComponent<CanvasRenderer>().GetAlpha() + Time.deltaTime);

				position1.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (position1.GetChild (0).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position1.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (position1.GetChild (1).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position1.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (position1.GetChild (2).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);

				position2.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (position2.GetChild (0).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position2.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (position2.GetChild (1).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position2.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (position2.GetChild (2).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);

				position3.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (position3.GetChild (0).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position3.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (position3.GetChild (1).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position3.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (position3.GetChild (2).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);

				position4.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (position4.GetChild (0).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position4.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (position4.GetChild (1).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position4.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (position4.GetChild (2).GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);

				position1.GetComponent<CanvasRenderer> ().SetAlpha (position1.GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position2.GetComponent<CanvasRenderer> ().SetAlpha (position2.GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position3.GetComponent<CanvasRenderer> ().SetAlpha (position3.GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
				position4.GetComponent<CanvasRenderer> ().SetAlpha (position4.GetComponent<CanvasRenderer> ().GetAlpha() + Time.deltaTime);
			} else {
				// The last increment can push alpha above 1, so each value is set to exactly 1.
				title.GetComponent<CanvasRenderer> ().SetAlpha (1);

				position1.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (1);
				position1.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (1);
				position1.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (1);

				position2.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (1);
				position2.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (1);
				position2.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (1);

				position3.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (1);
				position3.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (1);
				position3.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (1);

				position4.GetChild (0).GetComponent<CanvasRenderer> ().SetAlpha (1);
				position4.GetChild (1).GetComponent<CanvasRenderer> ().SetAlpha (1);
				position4.GetChild (2).GetComponent<CanvasRenderer> ().SetAlpha (1);

				position1.GetComponent<CanvasRenderer> ().SetAlpha (1);
				position2.GetComponent<CanvasRenderer> ().SetAlpha (1);
				position3.GetComponent<CanvasRenderer> ().SetAlpha (1);
				position4.GetComponent<CanvasRenderer> ().SetAlpha (1);

				step3 = false;
				step4 = true;
				time = 0;
			}
		}

		// Only nextRace's alpha is checked here; home and retry start from 0 and rise in step with
		// it.
		if (step4 && time > 0.5f) {
			if (nextRace.GetComponent<CanvasRenderer> ().GetAlpha () < 1) {
				nextRace.GetComponent<CanvasRenderer> ().SetAlpha (nextRace.GetComponent<CanvasRenderer> ().GetAlpha () + Time.deltaTime);
				home.GetComponent<CanvasRenderer> ().SetAlpha (home.GetComponent<CanvasRenderer> ().GetAlpha () + Time.deltaTime);
				retry.GetComponent<CanvasRenderer> ().SetAlpha (retry.GetComponent<CanvasRenderer> ().GetAlpha () + Time.deltaTime);
			} else {
				nextRace.GetComponent<CanvasRenderer> ().SetAlpha (1);
				home.GetComponent<CanvasRenderer> ().SetAlpha (1);
				retry.GetComponent<CanvasRenderer> ().SetAlpha (1);
				step4 = false;
				time = 0;
				// Click becomes active only after the buttons are fully visible, and clearing
				// step4 ends the sequence.
				click.gameObject.SetActive (true);
			}	
		}

	}
}
