using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The banner on the race canvas that names the track now playing.
/// </summary>
public class InfoMusicNameScript : MonoBehaviour {

	public void showText(string text){
		GetComponent<Text> ().text = text;
	}
}
