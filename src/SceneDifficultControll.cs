/*
 * Drives a difficulty picker in the sibling canvas CanvasDifficult. Start finds the Back, Cancel
 * and Select transforms under its Component child and adds pointer down, up and click entries to
 * their EventTrigger components. It then restores the stored "Difficult" level by highlighting one
 * of the Easy, Medium and Hard images. clickEasy, clickMedium and clickHard each store a level and
 * move the highlight, and the selected flags make a second click on the highlighted option call
 * goSelectArtist on the ControllScenes of the object named Controll. Back and Cancel both return
 * through back() on the ControllScenes of the grandparent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SceneDifficultControll : MonoBehaviour
{
    /// <summary>
    /// Found in Start and read by the pointer handlers, so those handlers depend on Start having
    /// run first.
    /// </summary>
    private Transform back;
    private Transform select;
    private Transform cancel;

    /// <summary>
    /// Read once in Start, where 1, 2 and 3 highlight Easy, Medium and Hard, and 0 is treated like
    /// 2.
    /// </summary>
    private int difficult = 0;

    /// <summary>
    /// After any click method, exactly one flag is true. A true flag means that option is already
    /// highlighted, so clicking it again moves on instead of just reselecting. If the stored level
    /// is outside 0 to 3, every flag stays false and the first click only highlights.
    /// </summary>
    private bool selectedEasy = false;
    private bool selectedMedium = false;
    private bool selectedHard = false;

    void Start()
    {
        difficult = PPC.GetInt("Difficult");

        // Each chained Find returns null if the child is missing, and the next call on it then
        // throws. CanvasDifficult/Component/Back and an EventTrigger on it must exist before Start
        // runs.
        back = this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Back");
        // Pressing Back shows its first child and releasing hides it again, so Back needs at least
        // one child.
        EventTrigger.Entry downBack = new EventTrigger.Entry();
        downBack.eventID = EventTriggerType.PointerDown;
        downBack.callback.AddListener((eventData) =>
        {
            backClickDown();
        });
        back.GetComponent<EventTrigger>().triggers.Add(downBack);

        EventTrigger.Entry upBack = new EventTrigger.Entry();
        upBack.eventID = EventTriggerType.PointerUp;
        upBack.callback.AddListener((eventData) =>
        {
            backClickUp();
        });
        back.GetComponent<EventTrigger>().triggers.Add(upBack);

        cancel = this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Cancel");
        // Pressing Cancel swaps its own RawImage for its first child, and releasing swaps them
        // back.
        EventTrigger.Entry downCancel = new EventTrigger.Entry();
        downCancel.eventID = EventTriggerType.PointerDown;
        downCancel.callback.AddListener((eventData) =>
        {
            cancelClickDown();
        });
        cancel.GetComponent<EventTrigger>().triggers.Add(downCancel);

        EventTrigger.Entry upCancel = new EventTrigger.Entry();
        upCancel.eventID = EventTriggerType.PointerUp;
        upCancel.callback.AddListener((eventData) =>
        {
            cancelClickUp();
        });
        cancel.GetComponent<EventTrigger>().triggers.Add(upCancel);

        select = this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Select");
        EventTrigger.Entry downSelect = new EventTrigger.Entry();
        downSelect.eventID = EventTriggerType.PointerDown;
        downSelect.callback.AddListener((eventData) =>
        {
            selectClickDown();
        });
        select.GetComponent<EventTrigger>().triggers.Add(downSelect);

        EventTrigger.Entry upSelect = new EventTrigger.Entry();
        upSelect.eventID = EventTriggerType.PointerUp;
        upSelect.callback.AddListener((eventData) =>
        {
            selectClickUp();
        });
        select.GetComponent<EventTrigger>().triggers.Add(upSelect);

        // Restores the highlight and sets the matching flag. A stored 0 is written back as 2, so a
        // first visit starts on medium and later reads find 2. Any other unmatched value changes
        // no image and no flag.
        switch (difficult)
        {
            case 0:
                selectedMedium = true;
                PlayerPrefs.SetInt("Difficult", 2);
                // The three colours differ only in alpha: 1 shows the chosen image and 0 hides the
                // other two while keeping the same tint.
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Easy").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Medium").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Hard").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
                break;
            case 1:
                selectedEasy = true;
                PlayerPrefs.SetInt("Difficult", 1);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Easy").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Medium").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Hard").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
                break;
            case 2:
                selectedMedium = true;
                PlayerPrefs.SetInt("Difficult", 2);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Easy").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Medium").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Hard").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
                break;
            case 3:
                selectedHard = true;
                PlayerPrefs.SetInt("Difficult", 3);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Easy").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Medium").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
                this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Hard").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);
                break;
        }

        // The click entries are added after the down and up entries. Both end in back() on the
        // ControllScenes of this object's grandparent, which must have that component.
        EventTrigger.Entry clickBack = new EventTrigger.Entry();
        clickBack.eventID = EventTriggerType.PointerClick;
        clickBack.callback.AddListener((eventData) =>
        {
            transform.parent.parent.GetComponent<ControllScenes>().back();
        });
        back.GetComponent<EventTrigger>().triggers.Add(clickBack);

        EventTrigger.Entry clickCancel = new EventTrigger.Entry();
        clickCancel.eventID = EventTriggerType.PointerClick;
        clickCancel.callback.AddListener((eventData) =>
        {
            transform.parent.parent.GetComponent<ControllScenes>().back();
        });
        cancel.GetComponent<EventTrigger>().triggers.Add(clickCancel);
    }

    /// <summary>
    /// Stores 1 and highlights Easy at once. Example: after starting on medium, a first click on
    /// Easy only moves the highlight, and a second click on Easy calls goSelectArtist. The flags
    /// are then set so only selectedEasy is true, even after navigating.
    /// </summary>
    public void clickEasy()
    {
        PPC.SetInt("Difficult", 1);
        this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Easy").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);
        this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Medium").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Hard").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        if (selectedEasy == true){
            selectedEasy = false;
            GameObject.Find("Controll").GetComponent<ControllScenes>().goSelectArtist();
        }
        selectedEasy = true;
        selectedMedium = false;
        selectedHard = false;
    }

    /// <summary>
    /// Level 2 version of clickEasy. After a stored 0 or 2, selectedMedium is already true, so one
    /// click on Medium moves on.
    /// </summary>
    public void clickMedium()
    {
        PPC.SetInt("Difficult", 2);
        this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Easy").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Medium").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);
        this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Hard").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        if (selectedMedium == true)
        {
            selectedMedium = false;
            GameObject.Find("Controll").GetComponent<ControllScenes>().goSelectArtist();
        }
        selectedEasy = false;
        selectedMedium = true;
        selectedHard = false;
    }

    /// <summary>
    /// Level 3 version of clickEasy. After a stored 3, one click on Hard is enough to call
    /// goSelectArtist.
    /// </summary>
    public void clickHard()
    {
        PPC.SetInt("Difficult", 3);
        this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Easy").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Medium").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        this.transform.parent.Find("CanvasDifficult").Find("Component").Find("Hard").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);
        if (selectedHard == true)
        {
            selectedHard = false;
            GameObject.Find("Controll").GetComponent<ControllScenes>().goSelectArtist();
        }
        selectedEasy = false;
        selectedMedium = false;
        selectedHard = true;
    }

    //Events Back
    public void backClickDown()
    { //OnPointerDown
        back.GetChild(0).gameObject.SetActive(true);
    }

    public void backClickUp()
    { //OnPointerUp
        back.GetChild(0).gameObject.SetActive(false);
    }

    //Events Select
    public void selectClickDown()
    { //OnPointerDown
    }

    public void selectClickUp()
    { //OnPointerUp
    }

    //Events Cancel
    public void cancelClickDown()
    { //OnPointerDown
        // Keeps only one of the two visuals showing during a press, and cancelClickUp restores
        // both.
        cancel.GetComponent<RawImage>().enabled = false;
        cancel.GetChild(0).gameObject.SetActive(true);
    }

    public void cancelClickUp()
    { //OnPointerUp
        cancel.GetComponent<RawImage>().enabled = true;
        cancel.GetChild(0).gameObject.SetActive(false);
    }
}
