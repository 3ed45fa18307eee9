/*
 * Shows a sequence of narrative texts in a balloon when Game Mode is 1. Start finds the root
 * canvas, reads the texts from RacesConstantsScript on the root, and hooks a tap on the panel.
 * Each tap or key press moves to the next text, and the last one hides the panel and tells
 * RaceScriptNew.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NarrativeScript : MonoBehaviour
{
	private string[] texts;
	private Text narrativeText;
	
	private Transform narrative;
	
	public Transform sound;
	
	public Transform sound2;
	
	private int idText;
	
	void Start ()
	{
		Transform canvas = null;
		// Scans every Transform for a root-level canvas clone by name. If several match, the last
		// one found is used.
		foreach (Transform t in FindObjectsOfType<Transform>()) {
			if(t.parent == null){
				if(t.name.Equals("Canvas(Clone)") || t.name.Equals("CanvasNew(Clone)")){
					canvas = t;
				}
			}
		}
		
		narrativeText = canvas.Find ("Narrative").Find ("Balloon").Find ("NarrativeText").GetComponent<Text>();
		
		narrative = canvas.Find ("Narrative");
		
		texts = transform.root.GetComponent<RacesConstantsScript>().getNarrativeTexts ();

		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener( (eventData) => { narrativeClose(); } );
		narrative.GetComponent<EventTrigger> ().triggers.Add(entry);
		
		// In other game modes the panel stays hidden. sound2 plays only when the first text opens.
		if(PPC.GetInt("Game Mode") != 1){
			narrative.gameObject.SetActive (false);
		} else {
			narrative.gameObject.SetActive (true);
			idText = 0;
			narrativeText.text = texts[idText];
			Instantiate(sound2);
		}
		
	}
	
	void Update ()
	{
		// Keyboard, keypad and joystick button 3 advance the shown text like a tap.
		if(narrative.gameObject.activeSelf && (Input.GetKeyUp(KeyCode.Alpha3) || Input.GetKeyUp(KeyCode.Joystick1Button3) || Input.GetKeyUp(KeyCode.Keypad3)))
		{
			narrativeClose();
		}
	}
	
	public void narrativeClose(){
		// With 3 texts, taps at index 0 and 1 move to the next text and play sound, and the tap at
		// index 2 closes the panel.
		if(idText >= texts.Length - 1){
			narrative.gameObject.SetActive(false);
			transform.root.GetComponent<RaceScriptNew>().setNarrative (false);
		} else {
			idText++;
			narrativeText.text = texts[idText];
			Instantiate(sound);
		}
	}
}
