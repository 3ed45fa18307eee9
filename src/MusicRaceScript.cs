using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Music;

/// <summary>
/// The race HUD's control of the file player beside it (MusicPlayerScene): play, pause, next and
/// previous track, and the volume. The track buttons stay off while a track loads; EnableButtons
/// turns them back on and shows the track's name.
/// </summary>
public class MusicRaceScript : MonoBehaviour {

	public Button playButton;
	public Button pauseButton;
	public Button nextButton;
	public Button backButton;
	public Slider volumeSlider;
	public Text musicName;

	MusicPlayerScene player;

	void Start () {
		player = GetComponent<MusicPlayerScene> ();
		volumeSlider.value = PPC.GetFloat ("Music volume");
		playButton.onClick.AddListener (player.Resume);
		pauseButton.onClick.AddListener (player.Pause);
		nextButton.onClick.AddListener (() => { setButtons (false); player.Next (volumeSlider.value); });
		backButton.onClick.AddListener (() => { setButtons (false); player.Back (volumeSlider.value); });
		volumeSlider.onValueChanged.AddListener (player.SetVolume);
	}

	/// <summary>
	/// A track has loaded: the buttons work again and its name shows.
	/// </summary>
	public void EnableButtons(){
		setButtons (true);
		musicName.text = player.GetName ();
	}

	void setButtons(bool interactable){
		foreach (Button button in new[] { playButton, pauseButton, nextButton, backButton }) {
			button.interactable = interactable;
		}
	}
}
