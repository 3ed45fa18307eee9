/*
 * Wires up a dismissable alert in Start. Pressing the Cancel child shows its first child and
 * releasing hides it again, giving a pressed look, and a click on Cancel or on Background destroys
 * the whole alert.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AdFailedAlertScript : MonoBehaviour {

    Transform closeButton;

	// Use this for initialization
	void Start () {

        // Both Cancel and Background must exist under this object and carry an EventTrigger
        // component, or Start throws.
        closeButton = gameObject.transform.Find("Cancel");

        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { closeClickDown(); });
        closeButton.GetComponent<EventTrigger>().triggers.Add(entry);


        // A new Entry is created for each event type, since one entry holds a single eventID.
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { closeClickUp(); });
        closeButton.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { closeAlert(); });
        closeButton.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { closeAlert(); });
        gameObject.transform.Find("Background").GetComponent<EventTrigger>().triggers.Add(entry);
    }

    void closeAlert()
    {
        Destroy(gameObject);
    }

    void closeClickDown()
    {
        
        closeButton.GetChild(0).gameObject.SetActive(true);
    }

    void closeClickUp()
    {
        closeButton.GetChild(0).gameObject.SetActive(false);
    }

}
