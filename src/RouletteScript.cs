/*
 * Runs a one-spin cash wheel panel. Each enable rewires the pointer handlers, resets the spin
 * flags and rolls eight prize amounts onto the wheel labels. Releasing the spin button sets
 * goSpin, and Update then turns the wheel. On the first spinning frame, spinWheel picks a prize by
 * a weighted roll and starts a coroutine. After four seconds the coroutine stops the wheel, shows
 * the amount and adds it to PPC's "Cash". From then on lockDown blocks further spinning, and a
 * click on the background, result box or Back saves progress, hides the panel and tells
 * HomeControll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RouletteScript : MonoBehaviour
{
    /// <summary>
    /// OnEnable finds these children by name. If a name does not match the hierarchy, Find returns
    /// null and the later member calls throw.
    /// </summary>
    private Transform rouletteSpinner;
    private Transform resultBox;
    private Transform resultText;
    private Transform spinButton;
    private Transform backGround;
    private Transform back;


    /// <summary>
    /// goSpin is set when the spin button is released and cleared by the coroutine. alreadySpinned
    /// limits the roll to once per opening. lockDown is set when the result appears; it stops the
    /// wheel and gates backgroundDisable.
    /// </summary>
    private bool goSpin;
    private bool alreadySpinned;
    private bool lockDown;

    /// <summary>
    /// Scales both bounds. For example, with baseValue 10, a min of 100 and a max of 150, amounts
    /// run from 1000 to 1499, because Random.Next excludes its upper bound.
    /// </summary>
    public int baseValue;

    /// <summary>
    /// Both arrays need at least eight entries, matching the indexes of values, and each max must
    /// be at least its min, or Random.Next throws.
    /// </summary>
    [SerializeField]
    [Range(100, 200)]
    private int[] valuesMin;

    [Range(100, 200)]
    [SerializeField]
    private int[] valuesMax;

    private float winValue = 0.0f;

    /// <summary>
    /// Target z angles, one per prize slot: cashZero goes with values[0] and so on through
    /// cashSeven with values[7]. WaitABit uses them.
    /// </summary>
    private float cashZero = -67.617f;
    private float cashOne = 67.96101f;
    private float cashTwo = -203.406f;
    private float cashThree = -249.542f;
    private float cashFour = -23.247f;
    private float cashFive = -159.324f;
    private float cashSix = -113.366f;
    private float cashSeven = -337.481f;

    /// <summary>
    /// Refilled on each enable. Index i is both the text child i under "Cashes" and the amount paid
    /// when that slot wins.
    /// </summary>
    private int[] values = new int[8];

    // Use this for initialization
    void OnEnable()
    {
        rouletteSpinner = this.transform.Find("Spinner");
        resultBox = this.transform.Find("ResultBox");
        resultText = resultBox.Find("CashText");
        spinButton = this.transform.Find("CashBonusButton");
        backGround = this.transform.Find("Background");

        // Listeners are added on every enable, so the ones an earlier opening added are taken off
        // first and each click runs every handler once.
        foreach (Transform button in new[] { spinButton, backGround, resultBox, this.transform.Find("Back") })
            button.GetComponent<EventTrigger>().triggers.Clear();
        // The PointerDown entry shows the button's pressed child. The two PointerUp entries below
        // hide it and start the spin, so spinning begins on release, not on press.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { spinDown(); });
        spinButton.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { spinUp(); });
        spinButton.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { spinRoulette(); });
        spinButton.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { backgroundDisable(); });
        backGround.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { backgroundDisable(); });
        resultBox.GetComponent<EventTrigger>().triggers.Add(entry);

        // Back gets the same entry as the result box, plus one that hides the panel
        // unconditionally. Before a result, Back therefore closes the panel without saving or
        // calling finishRoulette.
        back = this.transform.Find("Back");
        back.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { this.gameObject.SetActive(false); });
        back.GetComponent<EventTrigger>().triggers.Add(entry);

        // Clears the last result text. OnDisable has already shrunk the result box to zero width,
        // so it stays hidden until the next Slide.
        resultText.GetComponent<Text>().text = "";

        // These resets let the wheel be spun once each time the panel opens; the wheel also starts
        // from rotation zero.
        goSpin = false;
        alreadySpinned = false;
        lockDown = false;
        rouletteSpinner.rotation = Quaternion.Euler(0, 0, 0);
        spinButton.GetComponent<Animator>().enabled = true;

        System.Random random = new System.Random();
        for (int i = 0; i < 8; i++)
        {
            // For example, baseValue 10, valuesMin[i] 100 and valuesMax[i] 200 give an amount from
            // 1000 to 1999.
            values[i] = random.Next(baseValue * valuesMin[i], baseValue * valuesMax[i]);

            // N0 groups thousands for the current culture, and any '.' becomes ',', so 1.500
            // displays as 1,500.
            rouletteSpinner.Find("Cashes").GetChild(i).GetComponent<Text>().text = "$" + string.Format("{0:N0}", values[i]).Replace('.', ',');
        }
    }

    void OnDisable()
    {
        // A zero x scale collapses the result box horizontally so it is hidden when the panel next
        // opens.
        resultBox.localScale = new Vector3(0, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // After the result, lockDown stays true, so the wheel stays still until OnEnable runs
        // again.
        if (goSpin && !lockDown)
        {
            spinWheel();

            // Turns the wheel by -600 degrees per second about z while it spins.
            rouletteSpinner.Rotate(0, 0, -600f * Time.deltaTime);
        }
    }

    /// <summary>
    /// Runs on every spinning frame, but alreadySpinned limits the roll, sound and coroutine to the
    /// first of those frames.
    /// </summary>
    private void spinWheel()
    {
        if (alreadySpinned == false)
        {
            spinButton.GetComponent<Animator>().enabled = false;
            rouletteSpinner.GetComponent<AudioSource>().Play();
            alreadySpinned = true;

            // roll is 0..99; the bands give prize 8 (values[0]) 31%, prize 7 10%, prize 6 15%,
            // prizes 5 to 2 10% each and prize 1 (values[7]) 4%.
            int roll = new System.Random().Next(0, 100);

            // The bands cover 0 to 99 without overlap, so exactly one coroutine starts. For
            // example, a roll of 47 falls in 41 to 55, which starts WaitABit(6) and pays
            // values[2].
            if (roll >= 0 && roll <= 30)
            {
                StartCoroutine(WaitABit(8));
            }

            if (roll >= 31 && roll <= 40)
            {
                StartCoroutine(WaitABit(7));
            }

            if (roll >= 41 && roll <= 55)
            {
                StartCoroutine(WaitABit(6));
            }

            if (roll >= 56 && roll <= 65)
            {
                StartCoroutine(WaitABit(5));
            }

            if (roll >= 66 && roll <= 75)
            {
                StartCoroutine(WaitABit(4));
            }

            if (roll >= 76 && roll <= 85)
            {
                StartCoroutine(WaitABit(3));
            }

            if (roll >= 86 && roll <= 95)
            {
                StartCoroutine(WaitABit(2));
            }

            if (roll >= 96 && roll <= 100)
            {
                StartCoroutine(WaitABit(1));
            }
        }
    }

    /// <summary>
    /// Prize n pays values[8 - n] and aims at the matching cash angle. The wheel keeps spinning
    /// during the four-second wait, because goSpin is still true until this coroutine clears it.
    /// </summary>
    IEnumerator WaitABit(int prizeNumber)
    {
        yield return new WaitForSeconds(4);

        resultBox.GetComponent<Animator>().Play("Slide");
        resultBox.GetComponent<AudioSource>().Play();
        goSpin = false;
        lockDown = true;

        switch (prizeNumber)
        {
            case 8:
                Quaternion rotationZero = Quaternion.Euler(rouletteSpinner.rotation.x, rouletteSpinner.rotation.y, cashZero);
                // At 60 frames per second, 300 * deltaTime is 5, and Slerp clamps this to 1, so
                // the wheel usually jumps straight to the target angle.
                rouletteSpinner.rotation = Quaternion.Slerp(rouletteSpinner.rotation, rotationZero, 300 * Time.deltaTime);

                resultText.GetComponent<Text>().text = "$" + string.Format("{0:N0}", values[0]).Replace('.', ',');
                // Adds the won amount to the stored "Cash" right away; backgroundDisable calls
                // saveProgress later, when the panel is closed.
                PPC.SetInt("Cash", PPC.GetInt("Cash") + values[0]);

                break;
            case 7:
                Quaternion rotationOne = Quaternion.Euler(rouletteSpinner.rotation.x, rouletteSpinner.rotation.y, cashOne);
                rouletteSpinner.rotation = Quaternion.Slerp(rouletteSpinner.rotation, rotationOne, 300 * Time.deltaTime);

                resultText.GetComponent<Text>().text = "$" + string.Format("{0:N0}", values[1]).Replace('.', ',');
                PPC.SetInt("Cash", PPC.GetInt("Cash") + values[1]);


                break;
            case 6:
                Quaternion rotationTwo = Quaternion.Euler(rouletteSpinner.rotation.x, rouletteSpinner.rotation.y, cashTwo);
                rouletteSpinner.rotation = Quaternion.Slerp(rouletteSpinner.rotation, rotationTwo, 300 * Time.deltaTime);

                resultText.GetComponent<Text>().text = "$" + string.Format("{0:N0}", values[2]).Replace('.', ',');

                PPC.SetInt("Cash", PPC.GetInt("Cash") + values[2]);
                break;
            case 5:
                Quaternion rotationThree = Quaternion.Euler(rouletteSpinner.rotation.x, rouletteSpinner.rotation.y, cashThree);
                rouletteSpinner.rotation = Quaternion.Slerp(rouletteSpinner.rotation, rotationThree, 300 * Time.deltaTime);

                resultText.GetComponent<Text>().text = "$" + string.Format("{0:N0}", values[3]).Replace('.', ',');
                PPC.SetInt("Cash", PPC.GetInt("Cash") + values[3]);
                break;
            case 4:
                Quaternion rotationFour = Quaternion.Euler(rouletteSpinner.rotation.x, rouletteSpinner.rotation.y, cashFour);
                rouletteSpinner.rotation = Quaternion.Slerp(rouletteSpinner.rotation, rotationFour, 300 * Time.deltaTime);

                resultText.GetComponent<Text>().text = "$" + string.Format("{0:N0}", values[4]).Replace('.', ',');
                PPC.SetInt("Cash", PPC.GetInt("Cash") + values[4]);
                break;
            case 3:
                Quaternion rotationFive = Quaternion.Euler(rouletteSpinner.rotation.x, rouletteSpinner.rotation.y, cashFive);
                rouletteSpinner.rotation = Quaternion.Slerp(rouletteSpinner.rotation, rotationFive, 300 * Time.deltaTime);

                resultText.GetComponent<Text>().text = "$" + string.Format("{0:N0}", values[5]).Replace('.', ',');
                PPC.SetInt("Cash", PPC.GetInt("Cash") + values[5]);
                break;
            case 2:
                Quaternion rotationSix = Quaternion.Euler(rouletteSpinner.rotation.x, rouletteSpinner.rotation.y, cashSix);
                rouletteSpinner.rotation = Quaternion.Slerp(rouletteSpinner.rotation, rotationSix, 300 * Time.deltaTime);

                resultText.GetComponent<Text>().text = "$" + string.Format("{0:N0}", values[6]).Replace('.', ',');
                PPC.SetInt("Cash", PPC.GetInt("Cash") + values[6]);
                break;
            case 1:
                Quaternion rotationSeven = Quaternion.Euler(rouletteSpinner.rotation.x, rouletteSpinner.rotation.y, cashSeven);
                rouletteSpinner.rotation = Quaternion.Slerp(rouletteSpinner.rotation, rotationSeven, 300 * Time.deltaTime);

                resultText.GetComponent<Text>().text = "$" + string.Format("{0:N0}", values[7]).Replace('.', ',');
                PPC.SetInt("Cash", PPC.GetInt("Cash") + values[7]);
                break;
        }
    }

    /// <summary>
    /// Called on release of the spin button. It has no effect once lockDown is set, because Update
    /// checks both flags.
    /// </summary>
    private void spinRoulette()
    {
        goSpin = true;
    }

    /// <summary>
    /// Ignored until a result is shown, so clicks during the spin do nothing.
    /// </summary>
    private void backgroundDisable()
    {
        if (lockDown)
        {
            // ControllScenes sits on the great-grandparent and ControllHome under the grandparent.
            // Progress is saved first; then deactivating the panel triggers OnDisable, and
            // HomeControll is notified last.
            Transform controllScene = transform.parent.parent.parent;
            controllScene.GetComponent<ControllScenes>().saveProgress();

            this.gameObject.SetActive(false);
            this.transform.parent.parent.Find("ControllHome").GetComponent<HomeControll>().finishRoulette();


        }
    }

    void spinDown()
    {
        // Shows the spin button's first child while the pointer is held down; spinUp hides it
        // again on release.
        spinButton.GetChild(0).gameObject.SetActive(true);
    }

    void spinUp()
    {
        spinButton.GetChild(0).gameObject.SetActive(false);
    }

}
