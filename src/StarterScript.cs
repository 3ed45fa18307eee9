using UnityEngine;

/// <summary>
/// Builds the race in a race scene: the race (cars and race manager) and its HUD canvas. Outside
/// multiplayer this happens when the scene starts; online, PUNManager calls RunRaceScript once
/// every player has loaded.
/// </summary>
public class StarterScript : MonoBehaviour {

	void Start () {
		if (PPC.GetInt ("Game Mode") != 3) {
			RunRaceScript ();
		}
	}

	public void RunRaceScript(){
		Instantiate (Resources.Load ("Race"));
		Instantiate (Resources.Load ("Canvas"));
	}
}
