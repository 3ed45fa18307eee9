/*
 * Runs the Grand Prix difficulty screen in the sibling canvas CanvasGrandPrixDifficult. Start adds
 * click entries to the Easy, Normal, Hard and Select transforms, reapplies the stored "Difficult"
 * level through the matching click method, and then resets "Number Victories" to 0. Each click
 * method stores its level, 1, 2 or 3, and calls all three setXSelect helpers, one with true and
 * two with false. That leaves exactly one button tinted and the shared label under ImageScene
 * showing that level's speed text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SceneGrandPrixDifficultControll : MonoBehaviour
{
    /// <summary>
    /// Found in Start and used by the setXSelect helpers, so no click method may run before these
    /// are set.
    /// </summary>
    private Transform easyButton;
    private Transform normalButton;
    private Transform hardButton;
    private Transform selectButton;

    // Start is called before the first frame update
    void Start()
    {
        // Each button needs an EventTrigger component. Without one, GetComponent gives null and
        // adding the entry throws.
        easyButton = this.transform.parent.Find("CanvasGrandPrixDifficult").Find("Component").Find("Easy");
        EventTrigger.Entry easyEvent = new EventTrigger.Entry();
        easyEvent.eventID = EventTriggerType.PointerClick;
        easyEvent.callback.AddListener((eventData) => { clickEasy(); });
        easyButton.GetComponent<EventTrigger>().triggers.Add(easyEvent);

        normalButton = this.transform.parent.Find("CanvasGrandPrixDifficult").Find("Component").Find("Normal");
        EventTrigger.Entry normalEvent = new EventTrigger.Entry();
        normalEvent.eventID = EventTriggerType.PointerClick;
        normalEvent.callback.AddListener((eventData) => { clickNormal(); });
        normalButton.GetComponent<EventTrigger>().triggers.Add(normalEvent);

        hardButton = this.transform.parent.Find("CanvasGrandPrixDifficult").Find("Component").Find("Hard");
        EventTrigger.Entry hardEvent = new EventTrigger.Entry();
        hardEvent.eventID = EventTriggerType.PointerClick;
        hardEvent.callback.AddListener((eventData) => { clickHard(); });
        hardButton.GetComponent<EventTrigger>().triggers.Add(hardEvent);

        selectButton = this.transform.parent.Find("CanvasGrandPrixDifficult").Find("Component").Find("Select");
        EventTrigger.Entry selectEvent = new EventTrigger.Entry();
        selectEvent.eventID = EventTriggerType.PointerClick;
        selectEvent.callback.AddListener((eventData) => { clickSelect(); });
        selectButton.GetComponent<EventTrigger>().triggers.Add(selectEvent);

        // A stored 0 is saved as 2 and shown as Normal, so a first visit starts on normal speed. A
        // value outside 0 to 3 matches no branch and leaves every button untinted until a click.
        if (PPC.GetInt("Difficult") == 0)
        {
            PPC.SetInt("Difficult", 2);
            clickNormal();
        }
        else if (PPC.GetInt("Difficult") == 1)
        {
            clickEasy();
        }
        else if (PPC.GetInt("Difficult") == 2)
        {
            clickNormal();
        }
        else if (PPC.GetInt("Difficult") == 3)
        {
            clickHard();
        }

        // Reset on every Start, whichever level was restored above.
        PPC.SetInt("Number Victories", 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void clickEasy()
    {
        PPC.SetInt("Difficult", 1);
        setEasySelect(true);
        setNormalSelect(false);
        setHardSelect(false);
    }

    private void clickNormal()
    {
        PPC.SetInt("Difficult", 2);
        setEasySelect(false);
        setNormalSelect(true);
        setHardSelect(false);
    }

    private void clickHard()
    {
        PPC.SetInt("Difficult", 3);
        setEasySelect(false);
        setNormalSelect(false);
        setHardSelect(true);
    }

    private void clickSelect()
    {
    }

    /// <summary>
    /// With true, it writes Low speed into the Text three levels below ImageScene's first child and
    /// tints Easy's children 0 to 2. With false, it makes those children fully transparent and
    /// leaves the label alone, so in the click methods the text comes from the single helper called
    /// with true. Easy needs at least three children, each with a RawImage.
    /// </summary>
    private void setEasySelect(bool select)
    {
        if (select)
        {
            this.transform.parent.Find("CanvasGrandPrixDifficult").Find("Component").Find("ImageScene").GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = "Low speed";
            easyButton.GetChild(0).GetComponent<RawImage>().color = new Color(255, 255, 0, 255);
            easyButton.GetChild(1).GetComponent<RawImage>().color = new Color(255, 255, 0, 255);
            easyButton.GetChild(2).GetComponent<RawImage>().color = new Color(255, 255, 0, 255);
        }
        else
        {
            easyButton.GetChild(0).GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
            easyButton.GetChild(1).GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
            easyButton.GetChild(2).GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
        }
    }

    /// <summary>
    /// Normal version of setEasySelect, with Normal speed as the label.
    /// </summary>
    private void setNormalSelect(bool select)
    {
        if (select)
        {
            this.transform.parent.Find("CanvasGrandPrixDifficult").Find("Component").Find("ImageScene").GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = "Normal speed";
            normalButton.GetChild(0).GetComponent<RawImage>().color = new Color(255, 255, 0, 255);
            normalButton.GetChild(1).GetComponent<RawImage>().color = new Color(255, 255, 0, 255);
            normalButton.GetChild(2).GetComponent<RawImage>().color = new Color(255, 255, 0, 255);
        }
        else
        {
            normalButton.GetChild(0).GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
            normalButton.GetChild(1).GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
            normalButton.GetChild(2).GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
        }
    }

    /// <summary>
    /// Hard version of setEasySelect, with High speed as the label.
    /// </summary>
    private void setHardSelect(bool select)
    {
        if (select)
        {
            this.transform.parent.Find("CanvasGrandPrixDifficult").Find("Component").Find("ImageScene").GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = "High speed";
            hardButton.GetChild(0).GetComponent<RawImage>().color = new Color(255, 255, 0, 255);
            hardButton.GetChild(1).GetComponent<RawImage>().color = new Color(255, 255, 0, 255);
            hardButton.GetChild(2).GetComponent<RawImage>().color = new Color(255, 255, 0, 255);
        }
        else
        {
            hardButton.GetChild(0).GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
            hardButton.GetChild(1).GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
            hardButton.GetChild(2).GetComponent<RawImage>().color = new Color(255, 255, 255, 0);
        }
    }
}
