/*
 * Scrolls the credits image from right to left after a short pause, and lets a press speed it up.
 * Start and OnEnable both reset the position, the pause timer and the speed. Start also adds a
 * click entry that calls back on ControllScenes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CreditsControll : MonoBehaviour {

	Transform textImage;

	float time;

	int speed;

	// Use this for initialization
	void Start () {
		time = 0;
		speed = 50;

		textImage = transform.parent.Find("CanvasCredits").Find("Component").Find ("CreditsTextImage");

		textImage.localPosition = new Vector3 (-1000, textImage.localPosition.y, textImage.localPosition.z);

		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) =>{
			transform.parent.parent.GetComponent<ControllScenes>().back();
		});		
		// Registers the back handler on a button that is reached by child indices.
		transform.parent.GetChild(2).GetChild(1).GetChild (6).GetComponent<EventTrigger>().triggers.Add(entry);
	}

	// Update is called once per frame
	void Update () {
		// Waits two seconds while the image sits exactly at -1000, then moves it left by speed
		// units per second and clamps it at -8100. At 50 units per second the 7100-unit run takes
		// 142 seconds, and at 200 it takes 35.5 seconds.
		if (textImage.localPosition.x == -1000 && time < 2) {
			time += Time.deltaTime;
		} else if(textImage.localPosition.x > -8100) {
			textImage.localPosition = new Vector3 (textImage.localPosition.x - Time.deltaTime * speed, textImage.localPosition.y, textImage.localPosition.z);
		} else {
			textImage.localPosition = new Vector3 (-8100, textImage.localPosition.y, textImage.localPosition.z);
		}
	}

	void OnEnable(){
		time = 0;
		speed = 50;

		textImage = transform.parent.Find("CanvasCredits").Find("Component").Find ("CreditsTextImage");

		textImage.localPosition = new Vector3 (-1000, textImage.localPosition.y, textImage.localPosition.z);
	}

	public void clickDown(){
		speed = 200;
	}

	public void clickUp(){
		speed = 50;
	}
}
