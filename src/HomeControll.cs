using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The home screen's controller, on "ControllHome" beside the home canvas: it joins the home
/// buttons to ControllScenes (the single-player buttons choose Game Mode 1), shows the cash, and
/// opens the cash roulette after a rewarded video ad.
/// </summary>
public class HomeControll : MonoBehaviour {

	ControllScenes controllScenes;
	Transform canvas;
	Text cashText;
	bool adFailedShown;

	void Start () {
		controllScenes = transform.parent.parent.GetComponent<ControllScenes> ();
		canvas = transform.parent.Find ("CanvasHome");
		cashText = canvas.Find ("Cash").GetComponent<Text> ();
		showCash ();

		onClick ("SinglePlayer", () => { PPC.SetInt ("Game Mode", 1); controllScenes.goSinglePlayerNewYork (); });
		onClick ("Chicago", () => { PPC.SetInt ("Game Mode", 1); controllScenes.goSinglePlayerChicago (); });
		onClick ("USA", () => { PPC.SetInt ("Game Mode", 1); controllScenes.goSinglePlayerUSA (); });
		onClick ("GrandPrix", controllScenes.goGrandPrixScene);
		onClick ("Multiplayer", controllScenes.goMultiplayer);
		onClick ("Settings", controllScenes.goSettings);
		onClick ("MyProgress", controllScenes.goMyProgress);
		onClick ("Music", controllScenes.goSelectMusic);
		onClick ("Lan", controllScenes.goLobbyLan);
		onClick ("RouletteButton", openRoulette);
	}

	void onClick(string button, UnityEngine.Events.UnityAction action){
		canvas.Find (button).GetComponent<Button> ().onClick.AddListener (action);
	}

	/// <summary>
	/// Shows a rewarded video ad, then the roulette; when no ad can be shown, the ad-failed alert
	/// instead.
	/// </summary>
	public void openRoulette(){
		adFailedShown = false;
		new UnityAdsScript ().ShowRouletteVideoAd (this);
		if (!adFailedShown) {
			controllScenes.GetComponent<AnalyticsMethodScript> ().roulette ();
			canvas.Find ("Roulette").gameObject.SetActive (true);
		}
	}

	public void adFailed(){
		adFailedShown = true;
		Instantiate (Resources.Load ("View/AdFailedAlert"), canvas);
	}

	/// <summary>
	/// The roulette has paid its prize and closed: the cash shown follows.
	/// </summary>
	public void finishRoulette(){
		showCash ();
	}

	void showCash(){
		cashText.text = "$" + string.Format ("{0:N0}", PPC.GetInt ("Cash")).Replace (".", ",");
	}
}
