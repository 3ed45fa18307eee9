/*
 * Fills the player-progress screen from saved preferences and wires its touch handlers. Start
 * looks up widgets under the sibling "CanvasMyProgress", partly by child index. It attaches
 * EventTrigger entries for the back button, the achievements and leaderboard buttons and their
 * alert dialogs. It then writes the counts, cash, victories and points into text fields. The
 * achievements and leaderboard handlers open Google Play views when connected, and otherwise show
 * the matching alert with a message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class MyProgressControll : MonoBehaviour {

	/// <summary>
	/// Indexed by the 1-based saved artist selection minus one. Only the matching entry is
	/// activated, and the others keep their scene state.
	/// </summary>
	public GameObject[] artistsObjects;
	
	/// <summary>
	/// Indexed by the saved car selection minus one, so its order has to follow the car numbering.
	/// </summary>
	public Texture[] CarTextures;
	
	
	private Text cash;
	private Text qtdCars;
	private Text qtdArtists;
	private Text qtdCitiesCompletes;
	private Text playerName;
	
	private Text totalVictories;
	private Text totalPoints;
	
	private RawImage carImage;
	private RawImage artistImage;
	
	private Transform back;
	
	
	private Transform googlePlayAchievBtn;
	private Transform gameCenterAchievBtn;
	private Transform achievAlert;

	
	private Transform googlePlayLeaderBtn;
	private Transform gameCenterLeaderBtn;
	private Transform leaderAlert;
	
	// Use this for initialization
	void Start () {
		Transform canvasMyProgress = transform.parent.Find ("CanvasMyProgress");
		
		// Children 19 and 18 are found by position, not by name. In each, child 0 is the Google
		// Play button, child 1 the Game Center button and child 2 the alert. Reordering the canvas
		// hierarchy changes what these fields point to.
		googlePlayAchievBtn = canvasMyProgress.GetChild(19).GetChild(0);
		gameCenterAchievBtn = canvasMyProgress.GetChild(19).GetChild(1);
		achievAlert = canvasMyProgress.GetChild(19).GetChild(2);
		
		googlePlayLeaderBtn = canvasMyProgress.GetChild(18).GetChild(0);
		gameCenterLeaderBtn = canvasMyProgress.GetChild(18).GetChild(1);
		leaderAlert = canvasMyProgress.GetChild(18).GetChild(2);
		
		// The alert's child 4 acts as its close button. A click closes the alert, while pointer
		// down and up show and hide that button's child 0 as a pressed highlight. Child 0 of the
		// alert also closes it on click, and the alert starts hidden once wired.
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener( (eventData) => { achievAlertClose(); } );
		achievAlert.GetChild(4).GetComponent<EventTrigger> ().triggers.Add (entry);
		
		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerUp;
		entry.callback.AddListener( (eventData) => { achievAlertCloseClickUp(); } );
		achievAlert.GetChild(4).GetComponent<EventTrigger> ().triggers.Add (entry);
		
		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener( (eventData) => { achievAlertCloseClickDown(); } );
		achievAlert.GetChild(4).GetComponent<EventTrigger> ().triggers.Add (entry);
		
		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener( (eventData) => { achievAlertClose(); } );
		achievAlert.GetChild(0).GetComponent<EventTrigger> ().triggers.Add (entry);
		achievAlert.gameObject.SetActive (false);
		
		// The leaderboard alert is wired in the same shape as the achievements alert, with its own
		// close handlers.
		EventTrigger.Entry entryLeader = new EventTrigger.Entry();
		entryLeader.eventID = EventTriggerType.PointerClick;
		entryLeader.callback.AddListener( (eventData) => { leaderAlertClose(); } );
		leaderAlert.GetChild(4).GetComponent<EventTrigger> ().triggers.Add (entryLeader);
		
		entryLeader = new EventTrigger.Entry();
		entryLeader.eventID = EventTriggerType.PointerUp;
		entryLeader.callback.AddListener( (eventData) => { leaderAlertCloseClickUp(); } );
		leaderAlert.GetChild(4).GetComponent<EventTrigger> ().triggers.Add (entryLeader);
		
		entryLeader = new EventTrigger.Entry();
		entryLeader.eventID = EventTriggerType.PointerDown;
		entryLeader.callback.AddListener( (eventData) => { leaderAlertCloseClickDown(); } );
		leaderAlert.GetChild(4).GetComponent<EventTrigger> ().triggers.Add (entryLeader);
		
		entryLeader = new EventTrigger.Entry();
		entryLeader.eventID = EventTriggerType.PointerClick;
		entryLeader.callback.AddListener( (eventData) => { leaderAlertClose(); } );
		leaderAlert.GetChild(0).GetComponent<EventTrigger> ().triggers.Add (entryLeader);
		leaderAlert.gameObject.SetActive (false);
		
		
		
		// The Game Center buttons are hidden and get no handlers, so only the Google Play buttons
		// respond.
		gameCenterAchievBtn.gameObject.SetActive (false);
		
		EventTrigger.Entry entryAchievBtn = new EventTrigger.Entry();
		entryAchievBtn.eventID = EventTriggerType.PointerClick;
		entryAchievBtn.callback.AddListener( (eventData) => { googlePlayAchievements(); } );
		googlePlayAchievBtn.GetComponent<EventTrigger>().triggers.Add(entryAchievBtn);
		
		gameCenterLeaderBtn.gameObject.SetActive (false);
		
		EventTrigger.Entry entryLeaderBtn = new EventTrigger.Entry();
		entryLeaderBtn.eventID = EventTriggerType.PointerClick;
		entryLeaderBtn.callback.AddListener( (eventData) => { googlePlayLeaderboard(); } );
		googlePlayLeaderBtn.GetComponent<EventTrigger>().triggers.Add(entryLeaderBtn);
		
		cash = canvasMyProgress.Find("Cash").GetChild(1).GetComponent<Text>();
		qtdCars = canvasMyProgress.Find ("QtdCars").GetComponent<Text>();
		qtdArtists = canvasMyProgress.Find ("QtdArtists").GetComponent<Text>();
		qtdCitiesCompletes = canvasMyProgress.Find ("QtdCitiesCompletes").GetComponent<Text>();
		playerName = canvasMyProgress.Find ("PlayerName").GetComponent<Text>();
		
		totalVictories = canvasMyProgress.Find ("TotalVictories").GetChild(3).GetComponent<Text>();
		totalPoints = canvasMyProgress.Find ("TotalPoints").GetComponent<Text>();
		
		carImage = canvasMyProgress.Find ("CarImage").GetComponent<RawImage>();
		artistImage = canvasMyProgress.Find ("ArtistImage").GetComponent<RawImage>();
		
		back = canvasMyProgress.Find ("Back");
		
		EventTrigger.Entry et = new EventTrigger.Entry();
		et.eventID = EventTriggerType.PointerDown;
		et.callback.AddListener( (eventData) => { backClickDown(); } );
		back.GetComponent<EventTrigger>().triggers.Add(et);
		
		et = new EventTrigger.Entry();
		et.eventID = EventTriggerType.PointerUp;
		et.callback.AddListener( (eventData) => { backClickUp(); } );
		back.GetComponent<EventTrigger>().triggers.Add(et);
		
		et = new EventTrigger.Entry();
		et.eventID = EventTriggerType.PointerClick;
		// A click on Back calls back() on a ControllScenes found two levels up the hierarchy,
		// while down and up only toggle the highlight.
		et.callback.AddListener( (eventData) => { transform.parent.parent.GetComponent<ControllScenes> ().back(); } );
		back.GetComponent<EventTrigger>().triggers.Add(et);

		playerName.text = PPC.GetString ("PlayerName");
		
		// The artist count starts at 2 and adds one for each index 1..TOTALARTISTNUMBER whose
		// "Artist"+i flag is exactly 1. With 3 flags set, it shows "5/" followed by the total.
		int qtdA = 2;
		for(int i = 1; i <= RacesConstantsScript.TOTALARTISTNUMBER; i++){
			int x = PPC.GetArtist (i);
			
			if(x == 1){
				qtdA++;
			}
		}
		
		qtdArtists.text = qtdA + "/" + RacesConstantsScript.TOTALARTISTNUMBER;
		
		// The car count starts at 1 and adds one for each "Car"+i flag equal to 1, in the same
		// way.
		int qtdC = 1;
		for(int i = 1; i <= RacesConstantsScript.TOTALCARNUMBER; i++){
			int x = PPC.GetCar (i);
			
			if(x == 1){
				qtdC++;
			}
		}
		
		qtdCars.text = qtdC + "/" + RacesConstantsScript.TOTALCARNUMBER;
		
		totalVictories.text = PPC.GetInt ("LEADERWINS").ToString ();
		
		totalPoints.text = PPC.GetInt ("LEADERPOINTS").ToString ();
		
		// N0 drops decimals and groups thousands with the current culture's separator. Where that
		// separator is a comma, 1234567 becomes "1,234,567" and then "$1.234.567".
		cash.text = "$" + string.Format("{0:N0}",PPC.GetInt("Cash")).Replace(",", ".");
		
		// A city counts as complete when its five step stars sum to at least 9 and step 5 has any
		// stars. So 2+2+2+2+1 = 9 qualifies, while 3+3+3+0+0 = 9 does not. Only Chicago and
		// NewYork are checked, and the result is shown against TOTALCITIES.
		int citiesComplete = 0;
		if(PPC.GetCityStars ("Chicago", "1") + PPC.GetCityStars ("Chicago", "2") +  PPC.GetCityStars ("Chicago", "3") +   PPC.GetCityStars ("Chicago", "4") +  PPC.GetCityStars ("Chicago", "5") >= 9 &&
		   PPC.GetCityStars ("Chicago", "5") != 0)
			citiesComplete ++;
		
		if(PPC.GetCityStars ("NewYork", "1") + PPC.GetCityStars ("NewYork", "2") +  PPC.GetCityStars ("NewYork", "3") +   PPC.GetCityStars ("NewYork", "4") +  PPC.GetCityStars ("NewYork", "5") >= 9 &&
		   PPC.GetCityStars ("NewYork", "5") != 0)
			citiesComplete ++;
		
		qtdCitiesCompletes.text = citiesComplete + "/" + RacesConstantsScript.TOTALCITIES;

		
		// Selected Artist and Selected Car are 1-based; an unset selection (0) is the first one.
		artistsObjects[Mathf.Max(1, PPC.GetInt("Selected Artist")) - 1].SetActive (true);
		carImage.texture = CarTextures[Mathf.Max(1, PPC.GetInt("Selected Car")) - 1];
	}
	
	/// <summary>
	/// Pointer down and up toggle child 0 of Back as a pressed highlight.
	/// </summary>
	private void backClickDown(){
		
		back.GetChild(0).gameObject.SetActive (true);
	}
	
	private void backClickUp(){
		
		back.GetChild(0).gameObject.SetActive (false);
	}
	
	
	private void achievAlertClose(){
		achievAlert.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Shows or hides the pressed highlight on the alert's close button.
	/// </summary>
	public void achievAlertCloseClickUp(){
		achievAlert.GetChild(4).GetChild(0).gameObject.SetActive (false);
	}
	
	public void achievAlertCloseClickDown(){
		achievAlert.GetChild(4).GetChild(0).gameObject.SetActive (true);
	}
	
	private void leaderAlertClose(){
		leaderAlert.gameObject.SetActive (false);
	}

	public void leaderAlertCloseClickUp(){
		leaderAlert.GetChild(4).GetChild(0).gameObject.SetActive (false);
	}

	public void leaderAlertCloseClickDown(){
		leaderAlert.GetChild(4).GetChild(0).gameObject.SetActive (true);
	}
	
	/// <summary>
	/// When GPGManagerScript reports a connection, the native achievements view opens. Otherwise
	/// the alert is shown and child 3's text is replaced with the connection message.
	/// </summary>
	public void googlePlayAchievements(){
		
		if(GPGManagerScript.Instance.getIsConnected()){
			
			GPGManagerScript.Instance.ShowAchievements();

		} else {

			achievAlert.gameObject.SetActive (true);
			
			achievAlert.GetChild (3).GetComponent<Text>().text = "In order to see the achievements, you must connect to Google Play Services.";
			
		}
	}
	
	/// <summary>
	/// Uses the same connection check as the achievements handler, opening the leaderboards or the
	/// leaderboard alert.
	/// </summary>
	public void googlePlayLeaderboard(){
		
		if(GPGManagerScript.Instance.getIsConnected()){
			
			GPGManagerScript.Instance.ShowLeaderboards();

		} else {

			leaderAlert.gameObject.SetActive (true);
			
			leaderAlert.GetChild (3).GetComponent<Text>().text = "In order to see the leaderboards, you must connect to Google Play Services.";
		}
	}
}
