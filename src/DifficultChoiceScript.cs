/*
 * Shows the one difficulty badge that matches the saved "Difficult" value. All five are hidden
 * first, and then the matching one is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultChoiceScript : MonoBehaviour {

	public RawImage lvl01;
	public RawImage lvl02;
	public RawImage lvl03;
	public RawImage lvl04;
	public RawImage lvl05;

	// Use this for initialization
	void Start () {
		lvl01.gameObject.SetActive (false);
		lvl02.gameObject.SetActive (false);
		lvl03.gameObject.SetActive (false);
		lvl04.gameObject.SetActive (false);
		lvl05.gameObject.SetActive (false);

		switch (PPC.GetInt ("Difficult")) {
		case 1://easy
			lvl01.gameObject.SetActive (true);
			break;
		case 2://medium
			lvl02.gameObject.SetActive (true);
			break;
		case 3://hard
			lvl03.gameObject.SetActive (true);
			break;
		case 4://insane
			lvl04.gameObject.SetActive (true);
			break;
		case 5://impossible
			lvl05.gameObject.SetActive (true);
			break;
		}

		// An unset value of 0 is saved as 2 (medium) and its badge is shown. Values above 5 leave
		// every badge hidden.
		if (PPC.GetInt ("Difficult") == 0) {
			PPC.SetInt ("Difficult", 2);
			lvl02.gameObject.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
