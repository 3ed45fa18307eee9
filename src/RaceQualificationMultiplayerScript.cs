/*
 * Plays a staged results-screen animation on a UI panel and fills four name rows from
 * CompetitionRank.RankList. OnEnable looks up the child objects by name, hides them or sets them
 * transparent, and resets the phase flags. Update then steps through three phases driven by the
 * shared time counter: the red line widens, the position texts shrink into place, and the title
 * and four rows fade in before Click is shown. Names are filled in OnEnable when the stored "Game
 * Mode" is 3. They can be refilled later through the static Instance via SetSingleCarPosition,
 * which needs OnEnable to have run first so the Text fields are set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class RaceQualificationMultiplayerScript : MonoBehaviour
{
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

    /// <summary>
    /// Name labels of the four rows, cached in OnEnable and written by both OnEnable and
    /// SetSingleCarPosition.
    /// </summary>
    private Text Position1NameText;
    private Text Position2NameText;
    private Text Position3NameText;
    private Text Position4NameText;
    
    Transform click;

    /// <summary>
    /// Seconds since the current phase began. Each phase change resets it to 0, so the next phase's
    /// time &gt; 0 check fails for the rest of that frame and the phase starts on the next one.
    /// </summary>
    float time;

    public static List<string> EndCarList;
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance; callers reach
    /// SetSingleCarPosition through it.
    /// </summary>
    public static RaceQualificationMultiplayerScript Instance;

    private void Awake()
    {
        Instance = this;
    }
    
    /// <summary>
    /// Runs on every enable, so the whole sequence replays from the start each time the panel is
    /// shown. Find returns null for a missing child and the calls after it then throw, so the panel
    /// must keep these child names.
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

        // A width of 0 is the start of phase one, which grows x back to 1.
        redLine.localScale = new Vector3(0, 1, 1);
        
        position.gameObject.SetActive(false);
        positionOrder.gameObject.SetActive(false);
        place.gameObject.SetActive(false);
        click.gameObject.SetActive(false);
        
        // Phase three tests only the title's alpha, so every faded element must start at the same
        // 0 to finish together.
        title.GetComponent<CanvasRenderer>().SetAlpha(0);

        // Each row needs at least three children; GetChild throws for an index past the child
        // count.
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

        Position1NameText = position1.Find("Name").GetComponent<Text>();
        Position2NameText = position2.Find("Name").GetComponent<Text>();
        Position3NameText = position3.Find("Name").GetComponent<Text>();
        Position4NameText = position4.Find("Name").GetComponent<Text>();

        // Names are prefilled only in this mode; otherwise the labels keep whatever text they
        // already had.
        if (PPC.GetInt("Game Mode") == 3)
        {
            int positionNumber = 0;

            // Entries go to rows in the order RankList enumerates them: the first to row 1 and the
            // fourth to row 4. Any further entries are skipped, and with fewer than four the
            // remaining rows keep their old text.
            foreach (KeyValuePair<int, string> row in CompetitionRank.RankList)
            {
                positionNumber++;

                switch (positionNumber)
                {
                    case 1:
                        Position1NameText.text = row.Value;
                        break;
                    case 2:
                        Position2NameText.text = row.Value;
                        break;
                    case 3:
                        Position3NameText.text = row.Value;
                        break;
                    case 4:
                        Position4NameText.text = row.Value;
                        break;
                }
            }
        }

        time = 0;
    }

    /// <summary>
    /// Refills the four name labels from RankList with the same mapping as OnEnable, without
    /// restarting the animation. It relies on OnEnable having cached the Text fields; otherwise the
    /// first label assignment throws a NullReferenceException.
    /// </summary>
    public void SetSingleCarPosition()
    {
        int positionNumber = 0;

        foreach (KeyValuePair<int, string> row in CompetitionRank.RankList)
        {
            positionNumber++;

            switch (positionNumber)
            {
                case 1:
                    Position1NameText.text = row.Value;
                    break;
                case 2:
                    Position2NameText.text = row.Value;
                    break;
                case 3:
                    Position3NameText.text = row.Value;
                    break;
                case 4:
                    Position4NameText.text = row.Value;
                    break;
            }
        }
    }

    void Update()
    {
        // time is advanced before the checks, so time > 0 already holds on the first frame with a
        // positive deltaTime.
        time += Time.deltaTime;

        if (step1 && time > 0)
        {
            // Grows at 3 units per second. At 60 fps each frame adds about 0.05, so x reaches 1
            // after roughly 20 frames, a third of a second.
            if (redLine.localScale.x < 1)
            {
                redLine.localScale = new Vector3(redLine.localScale.x + Time.deltaTime * 3, 1, 1);
            }
            else
            {
                // Snapping to 1 removes the overshoot of the last step, for example 0.98 + 0.05 =
                // 1.03.
                redLine.localScale = new Vector3(1, 1, 1);
                step1 = false;
                step2 = true;
                step3 = false;

                position.gameObject.SetActive(true);
                positionOrder.gameObject.SetActive(true);
                place.gameObject.SetActive(true);

                // The texts start enlarged and phase two shrinks them; place starts at 2.12,
                // smaller than the other two.
                position.localScale = new Vector3(3, 3, 3);
                positionOrder.localScale = new Vector3(3, 3, 3);
                place.localScale = new Vector3(2.12f, 2.12f, 2.12f);

                time = 0;
            }
        }

		if (step2 && time > 0)
        {
			// Shrinks at 6 units per second: from 3 down to 1.88 is 1.12, about 0.19 s or 11
			// frames at 60 fps. positionOrder and place take their values from position's scale
			// after position has already been reduced on this frame.
			if (position.localScale.x > 1.88)
            {
                position.localScale = new Vector3(position.localScale.x - Time.deltaTime * 6, position.localScale.y - Time.deltaTime * 6, 1);
                positionOrder.localScale = new Vector3(position.localScale.x - Time.deltaTime * 6, position.localScale.y - Time.deltaTime * 6, 1);
                place.localScale = new Vector3(position.localScale.x - Time.deltaTime * 6, position.localScale.y - Time.deltaTime * 6, 1);
            }
            else
            {
                // Final sizes are 1.88 for the two position texts and 1 for place; z becomes 1,
                // replacing the 3 set when the phase began.
                position.localScale = new Vector3(1.88f, 1.88f, 1);
                positionOrder.localScale = new Vector3(1.88f, 1.88f, 1);
                place.localScale = new Vector3(1, 1, 1);
                step2 = false;
                step3 = true;
                time = 0;
            }
        }

        // Phase three waits 0.6 s after phase two ends before the fade begins.
        if (step3 && time > 0.6f)
        {
			// Every element gains deltaTime of alpha per frame, so the fade lasts about one
			// second. The loop ends on the title's alpha alone, which stays in step with the
			// others because all of them start at 0.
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
                // Clamps any overshoot to exactly 1 for every element.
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

                // step3 stays true, so each time time passes 0.6 s again this branch reruns,
                // reapplying full alpha and keeping Click active.
                time = 0;
                click.gameObject.SetActive(true);
            }
        }
    }
    
}
