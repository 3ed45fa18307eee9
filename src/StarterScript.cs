using UnityEngine;

/// <summary>
/// Builds the race in a race scene: the race (cars and race manager) and its HUD canvas. Outside
/// multiplayer this happens when the scene starts; online, PUNManager (on a child of this object)
/// calls RunRaceScript once every player has loaded, and is then handed the race.
/// </summary>
public class StarterScript : MonoBehaviour {

	void Start () {
		if (PPC.GetInt ("Game Mode") != 3) {
			RunRaceScript ();
		}
	}

	public void RunRaceScript(){
		GameObject race = (GameObject)Instantiate (Resources.Load ("Race"));
		Instantiate (Resources.Load ("Canvas"));
		// Online, the match manager below is told the race is built.
		if (PPC.GetInt ("Game Mode") == 3) {
			GetComponentInChildren<PUNManager> ().SetRaceReady (race.GetComponent<RaceScriptNew> ());
		}
	}
}
