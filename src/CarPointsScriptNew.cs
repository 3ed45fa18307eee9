/*
 * Runs the end-of-race flow for the car it sits on. Start finds the root canvas clone, caches its
 * finish-screen widgets and wires pointer callbacks that forward to RaceScriptNew on the root or
 * toggle panels locally; it also takes one rental use off the selected artist and car. Update
 * watches CarRace's lap count, and once the current lap passes the total it starts WaitABit and
 * scores the race once, branching on the saved "Game Mode": 1 for campaign, 2 for grand prix, 3
 * for multiplayer. WaitABit later sets testCheck, which the next Update consumes to open the panel
 * for that mode. Grand-prix Retry rolls points back through resetGPPoints, using the rollback
 * fields filled during scoring.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;
using System.Linq;
using UnityStandardAssets.Vehicles.Car;
using Photon;
using UnityStandardAssets.Utility;

public class CarPointsScriptNew : MonoBehaviour {
	private Text rankingTimeText;
	private Text positionNumberText;
	private Text cashText;
	private Button right, left, skill, pause, cam;
	private Transform finishText;
	private Transform finishRace;
	private Transform loseText;
	private Transform loseImage;
	private Transform boxComponent;
	private Transform shareComponent;
	private Transform shareViewButton;
	private Transform positionComponent;
	private Transform granPrixComponent;
	private Transform granPrixRaceComponent;
	private Transform gPComponent;
	private Transform gPResultComponent;
	private Transform difficultComponent;
	private Transform cashImage;
	private Transform positionBar;
	private Transform lapBar;
	private Transform competitiveTimeComponent;
	private Transform backgroundFinishRace;
	private Transform pointsComponent;
	private Transform unidadeGlobalPoints;
	private Transform dezenaGlobalPoints;
	private Transform centenaGlobalPoints;
	private Transform milharGlobalPoints;
	private Transform narrativeWin;
	private Transform narrativeLose;
	private Transform downBar;
	private Transform timeM1;
	private Transform timeM2;
	private Transform timeS1;
	private Transform timeS2;
	private Transform timec1;
	private Transform timec2;
	private Transform timec3;
	/// <summary>
	/// Static, so every instance shares one value; the finish branch of Update fills it from
	/// RaceScriptNew.getCompetitiveTime and then draws it both as digit images and as text.
	/// </summary>
	public static float competitiveTime;
	public Transform pointsSound;
	public Transform pointsSoundFinal;
	public Transform soundBox;
	public Transform soundAudience;
	public Transform loseSound;
	public RenderTexture currentRTHit;
	public RenderTexture currentRTSkill;
	public RenderTexture currentRTPoints;
	private Texture2D tex;
	private Texture2D texture;
	private bool singlePlayer;
	private Transform positionGP;
	private Transform positionOrderGP;
	private Transform positionRace;
	private Transform positionOrderRace;
	private Transform name1Race;
	private Transform name2Race;
	private Transform name3Race;
	private Transform name4Race;
	private Transform name1GP;
	private Transform name2GP;
	private Transform name3GP;
	private Transform name4GP;
	private Text _totalPoints1;
	private Text _totalPoints2;
	private Text _totalPoints3;
	private Text _totalPoints4;
	/// <summary>
	/// Indexed by finishing place in this race (1 is the winner), not by car slot; the grand-prix
	/// scoring loop fills them.
	/// </summary>
	private int pointsTemp1;
	private int pointsTemp2;
	private int pointsTemp3;
	private int pointsTemp4;
	private int pointsTotalTemp1;
	private int pointsTotalTemp2;
	private int pointsTotalTemp3;
	private int pointsTotalTemp4;
	/// <summary>
	/// Latch for the per-race grand-prix scoring in Update: false until that block has run once,
	/// then true so later frames skip it.
	/// </summary>
	private bool grandPrixPoints;
	private bool grandPrixPoints1;
	private bool grandPrixPoints2;
	private bool grandPrixPoints3;
	private bool grandPrixPoints4;
	/// <summary>
	/// Latch for the grand-prix standings block; it starts true and is cleared after the standings
	/// and rewards have been written once.
	/// </summary>
	private bool grandPrixPoints5;
	private float grandPrixTime;
	/// <summary>
	/// Read by setSinalPosition: a lower number is a better place, so a before value greater than
	/// the after value means the car climbed.
	/// </summary>
	private int posBefore1, posAfter1;
	private int posBefore2, posAfter2;
	private int posBefore3, posAfter3;
	private int posBefore4, posAfter4;
	/// <summary>
	/// Same indexing as pointsTemp: the value at index n is the saved total of whichever car
	/// finished n-th, taken before this race's points were added.
	/// </summary>
	private int rollbackPoints1, rollbackPoints2, rollbackPoints3, rollbackPoints4;
	/// <summary>
	/// Latch for multiplayer scoring; set on the first frame the multiplayer branch runs.
	/// </summary>
	private bool multiplayerPoints;
	private Transform finishRaceMultiplayer;
	private Transform raceMultiplayerComponent;
	private Text multiplayerPositionText;
	private Text multiplayerPositionOrderText;
	private Transform multiplayerPosition1;
	private Transform multiplayerPosition2;
	private Transform multiplayerPosition3;
	private Transform multiplayerPosition4;
	private Text multiplayerCash;
	private Text multiplayerName1;
	private Text multiplayerName2;
	private Text multiplayerName3;
	private Text multiplayerName4;
	private string googlePoints;
	private string googleTimePoints;
	private Transform clone;
	/// <summary>
	/// Set by WaitABit once its delay ends and cleared by the next Update, so the panel switch in
	/// Update runs exactly once per set.
	/// </summary>
	private bool testCheck;
	/// <summary>
	/// Seconds between crossing the line and the result panel appearing; WaitABit waits this long.
	/// </summary>
	public float delayedResultScreen = 2f;
	private string feedTo = string.Empty;
	private string feedLink = "http://game.example/racing/";
	private string feedTitle = "Test Title";
	private string feedCaption = "Test Caption";
	private string feedDescription = "Test Description";
	private string feedImage = "https://images.example/avatar.jpg";
	private string feedMediaSource = string.Empty;

	/// <summary>
	/// Stores the controller, but Start and Update both overwrite _carController with GetComponent
	/// on the same GameObject, so the component found there is the one that gets used.
	/// </summary>
	public CarPointsScriptNew(UnityStandardAssets.Vehicles.Car.CarController carController)
	{
		_carController = carController;
	}

	private static int points { get; set; }

	private bool endRace { get; set;}
	private bool finalView { get; set;}
	/// <summary>
	/// Static, so it is shared across every instance; positionClick, narrativeBox and
	/// finishRaceClick all read whichever value the finish branch wrote last.
	/// </summary>
	private static int position { get; set;}

	/// <summary>
	/// Static one-shot gates for boxClick and positionClick; Start sets both back to true so each
	/// can fire once per race.
	/// </summary>
	private static bool boxEnable;
	private static bool positionEnable;
	/// <summary>
	/// Cooldown flag: while it is false, Update counts timeShare up and sets it back to true after
	/// 3 seconds.
	/// </summary>
	private static bool share;
	public string rankingPointsText { get; set; }
	private UnityStandardAssets.Vehicles.Car.CarController _carController;
	private CarRace _carRace;
	private float timeShare;
	/// <summary>
	/// Seconds since Start, added to on every Update frame.
	/// </summary>
	private float raceTme { get; set;}
	private Camera shareCam;
	private float effectVolumeTemp { get; set;}
	private string city;
	private int step;
	private int raceCash;
	/// <summary>
	/// Guards playSounds so the final sounds are spawned only once, even though the grand-prix
	/// branch calls it every frame.
	/// </summary>
	private bool checkSound;

	void Start () {
		// Reset here so playSounds plays again in a fresh race.
		checkSound = false;
		// City and step come from RaceScriptNew on the root; they key the saved stars and records,
		// and step 6 switches on the final-race behaviour in Update and finishRaceClick.
		city = gameObject.transform.root.GetComponent<RaceScriptNew> ().getCity ();
		step = gameObject.transform.root.GetComponent<RaceScriptNew> ().getStep ();

		// Scans every Transform for a root-level "Canvas(Clone)" or "CanvasNew(Clone)". If several
		// match, the last one found wins; if none match, t stays null and the Find chains below
		// throw a NullReferenceException.
		Transform t = null;
		foreach (Transform x in FindObjectsOfType<Transform>()) {
			if (x.parent == null) {
				if (x.name.Equals ("Canvas(Clone)") || x.name.Equals ("CanvasNew(Clone)")) {
					t = x;
				}
			}
		}

		// The lookups below rely on these exact child names and nesting in the canvas prefab;
		// renaming or moving a child makes Find return null and Start throw.
		rankingTimeText = t.Find ("FinishRace").Find ("PointsComponent").Find ("RankingTimeText").GetComponent<Text> ();
		cashText = t.Find ("FinishRace").Find ("BoxComponent").Find ("CashText").GetComponent<Text> ();
		right = t.Find ("RightButton").GetComponent<Button> ();
		left = t.Find ("LeftButton").GetComponent<Button> ();
		skill = t.Find ("SkillButton").GetComponent<Button> ();
		pause = t.Find ("PlayPause").GetComponent<Button> ();

		finishRace = t.Find ("FinishRace");

		loseImage = finishRace.Find ("NarrativeFinishLose").Find("Balloon").Find("RawImage");
		loseText = finishRace.Find ("NarrativeFinishLose").Find("Balloon").Find("Text");
		// The lose balloon text starts hidden; the campaign branch of Update shows it, in place of
		// the image, only when "Number Loses" equals 3.
		loseText.gameObject.SetActive (false);

		finishText = t.Find ("FinishText");
		boxComponent = t.Find ("FinishRace").Find("BoxComponent");
		positionComponent = t.Find ("FinishRace").Find ("PositionComponent");

		granPrixComponent = t.Find ("FinishRaceGP");
		granPrixRaceComponent = t.Find ("FinishRaceGP").Find ("RaceQualification");
		gPComponent = t.Find ("FinishRaceGP").Find ("GPQualification");
		gPResultComponent = t.Find ("FinishRaceGP").Find ("EndResults");

		difficultComponent = t.Find ("FinishRace").Find ("DifficultComponent");
		positionBar = t.Find ("PositionBar");
		lapBar = t.Find ("LapBar");
		competitiveTimeComponent = t.Find ("CompetitiveTime");
		backgroundFinishRace = t.Find ("FinishRace").Find ("BackgroundFinishRace");
		pointsComponent = t.Find ("FinishRace").Find ("PointsComponent");
		shareComponent = pointsComponent.Find ("ShareComponent");
		shareViewButton = pointsComponent.Find ("ShareButton");
		unidadeGlobalPoints = pointsComponent.Find ("NumberGlobalUnidade");
		dezenaGlobalPoints = pointsComponent.Find ("NumberGlobalDezena");
		centenaGlobalPoints = pointsComponent.Find ("NumberGlobalCentena");
		milharGlobalPoints = pointsComponent.Find ("NumberGlobalMilhar");
		narrativeWin = t.Find ("FinishRace").Find ("NarrativeFinishWin");
		narrativeLose = t.Find ("FinishRace").Find ("NarrativeFinishLose");
		downBar = t.Find ("FinishRace").Find ("DownBar");
		timeM1 = pointsComponent.Find ("TimeM1");
		timeM2 = pointsComponent.Find ("TimeM2");
		timeS1 = pointsComponent.Find ("TimeS1");
		timeS2 = pointsComponent.Find ("TimeS2");
		timec1 = pointsComponent.Find ("TimeC1");
		timec2 = pointsComponent.Find ("TimeC2");
		timec3 = pointsComponent.Find ("TimeC3");

		positionRace = granPrixComponent.Find ("RaceQualification").Find ("PositionText");
		positionOrderRace = granPrixComponent.Find ("RaceQualification").Find ("PositionOrderText");
		positionGP = granPrixComponent.Find ("GPQualification").Find ("PositionText");
		positionOrderGP = granPrixComponent.Find ("GPQualification").Find ("PositionOrderText");

		name1Race = granPrixComponent.Find ("RaceQualification").Find ("Position1").Find ("Name");
		name2Race = granPrixComponent.Find ("RaceQualification").Find ("Position2").Find ("Name");
		name3Race = granPrixComponent.Find ("RaceQualification").Find ("Position3").Find ("Name");
		name4Race = granPrixComponent.Find ("RaceQualification").Find ("Position4").Find ("Name");
		name1GP = granPrixComponent.Find ("GPQualification").Find ("Position1").Find ("Name");
		name2GP = granPrixComponent.Find ("GPQualification").Find ("Position2").Find ("Name");
		name3GP = granPrixComponent.Find ("GPQualification").Find ("Position3").Find ("Name");
		name4GP = granPrixComponent.Find ("GPQualification").Find ("Position4").Find ("Name");
		_totalPoints1 = granPrixComponent.Find ("GPQualification").Find ("Position1").Find ("Points").GetComponent<Text> ();
		_totalPoints2 = granPrixComponent.Find ("GPQualification").Find ("Position2").Find ("Points").GetComponent<Text> ();
		_totalPoints3 = granPrixComponent.Find ("GPQualification").Find ("Position3").Find ("Points").GetComponent<Text> ();
		_totalPoints4 = granPrixComponent.Find ("GPQualification").Find ("Position4").Find ("Points").GetComponent<Text> ();

		finishRaceMultiplayer = t.Find ("FinishRaceMultiplayer");
		raceMultiplayerComponent = finishRaceMultiplayer.Find ("RaceMultiplayerComponent");
		multiplayerPositionText = raceMultiplayerComponent.Find ("PositionText").GetComponent<Text> ();
		multiplayerPositionOrderText = raceMultiplayerComponent.Find ("PositionOrderText").GetComponent<Text> ();

		multiplayerCash = raceMultiplayerComponent.Find ("Cash").Find ("Money").GetComponent<Text> ();

		// Each EventTrigger.Entry pairs an event type with a callback list. The same Entry object
		// can be added to several triggers, as the Restart, Home and Map entries below are, so all
		// of them run the same callback.
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;

		// The callback looks up RaceScriptNew on the root at click time, not at wiring time.
		entry.callback.AddListener((eventData) => { 
			gameObject.transform.root.GetComponent<RaceScriptNew> ().nextRace ();
		});
		narrativeWin.Find ("NextRace").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener((eventData) => { 
			gameObject.transform.root.GetComponent<RaceScriptNew> ().restartRace ();
		});
		narrativeLose.Find ("Restart").GetComponent<EventTrigger> ().triggers.Add (entry);
		// One entry serves both the win and lose Restart buttons.
		narrativeWin.Find ("Restart").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerDown;

		// Press and release on MultiplyMoney are forwarded to RaceScriptNew as separate Down and
		// Up calls, and a full click opens the ad box; each panel's button gets the variant named
		// for its mode.
		entry.callback.AddListener ((eventData) => {
			gameObject.transform.root.GetComponent<RaceScriptNew> ().MultiplyMoneyDown ();
		});
		finishRace.Find ("CashComponent").Find ("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerDown;

		entry.callback.AddListener(
			(eventData) => {
				gameObject.transform.root.GetComponent<RaceScriptNew>().MultiplyMoneyMPDown();
			}
		);
		finishRace.Find ("CashComponent").Find("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);
		raceMultiplayerComponent.Find("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerDown;

		entry.callback.AddListener(
			(eventData) => {
				gameObject.transform.root.GetComponent<RaceScriptNew>().MultiplyMoneyGPDown();
			}
		);
		finishRace.Find ("CashComponent").Find("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);
		gPResultComponent.Find("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;

		entry.callback.AddListener ((eventData) => {
			gameObject.transform.root.GetComponent<RaceScriptNew> ().MultiplyMoneyUp ();
		});
		finishRace.Find ("CashComponent").Find ("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;

		entry.callback.AddListener(
			(eventData) => {
				gameObject.transform.root.GetComponent<RaceScriptNew>().MultiplyMoneyMPUp();
			}
		);
		raceMultiplayerComponent.Find("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;

		entry.callback.AddListener(
			(eventData) => {
				gameObject.transform.root.GetComponent<RaceScriptNew>().MultiplyMoneyGPUp();
			}
		);
		gPResultComponent.Find("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener(
			(eventData) => {
				gameObject.transform.root.GetComponent<RaceScriptNew>().adBoxOpenSingle();
			}
		);
		finishRace.Find ("CashComponent").Find ("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener(
			(eventData) => {
				gameObject.transform.root.GetComponent<RaceScriptNew>().adBoxOpenMulti();
			}
		);
		raceMultiplayerComponent.Find("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener(
			(eventData) => {
				gameObject.transform.root.GetComponent<RaceScriptNew>().adBoxOpenGP();
			}
		);
		gPResultComponent.Find("MultiplyMoney").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => { 
			gameObject.transform.root.GetComponent<RaceScriptNew> ().homeAd ();
		});
		narrativeLose.Find ("Home").GetComponent<EventTrigger> ().triggers.Add(entry);
		narrativeWin.Find ("Home").GetComponent<EventTrigger> ().triggers.Add(entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => { 
			gameObject.transform.root.GetComponent<RaceScriptNew> ().mapCity ();
		});
		narrativeLose.Find ("Map").GetComponent<EventTrigger> ().triggers.Add(entry);
		narrativeWin.Find ("Map").GetComponent<EventTrigger> ().triggers.Add(entry);


		// A click anywhere the finish panel's own trigger catches runs finishRaceClick, which
		// picks the win or lose narrative from position.
		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => { 
			finishRaceClick();
		});
		finishRace.GetComponent<EventTrigger> ().triggers.Add(entry);

		// True means campaign scoring has not run yet; the campaign branch clears it so the
		// scoring happens once.
		singlePlayer = true;

		grandPrixPoints = false;
		grandPrixPoints1 = true;
		grandPrixPoints2 = true;
		grandPrixPoints3 = true;
		grandPrixPoints4 = true;
		grandPrixPoints5 = true;
		grandPrixTime = 0;

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => {
			clickRaceQualification();
		});
		// Grand-prix panels chain on clicks: race qualification opens GP standings, and on step 6
		// Update rewires NextRace so it opens the end results.
		granPrixRaceComponent.Find("Click").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => {
			gameObject.transform.root.GetComponent<RaceScriptNew>().nextRaceAd();
		});
		gPComponent.Find("NextRace").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => {
			gameObject.transform.root.GetComponent<RaceScriptNew>().retryRace();
		});
		gPComponent.Find("Retry").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => {
			gameObject.transform.root.GetComponent<RaceScriptNew>().homeAd();
		});
		// Yes in the exit box gets both the homeAd click here and the pressed-look Down and Up
		// handlers added further below.
		gPComponent.Find("ExitBox").Find("Yes").GetComponent<EventTrigger> ().triggers.Add (entry);


		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => {
			// No, Background and Cancel each only close the exit box; Home reopens it.
			gPComponent.Find("ExitBox").gameObject.SetActive(false);
		});
		gPComponent.Find("ExitBox").Find("No").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => {
			gPComponent.Find("ExitBox").gameObject.SetActive(true);
		});
		gPComponent.Find("Home").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => {
			gPComponent.Find("ExitBox").gameObject.SetActive(false);
		});
		gPComponent.Find("ExitBox").Find("Background").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => {
			gPComponent.Find("ExitBox").gameObject.SetActive(false);
		});
		gPComponent.Find("ExitBox").Find("Cancel").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => {
			gameObject.transform.root.GetComponent<RaceScriptNew> ().nextRace ();
		});
		gPResultComponent.Find("Click").GetComponent<EventTrigger> ().triggers.Add (entry);


		// The Down and Up pairs below give the pressed look: Down hides the button's RawImage and
		// shows its first child, and Up reverses that.
		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerDown;

		entry.callback.AddListener ((eventData) => {
			clickYesDown();
		});
		gPComponent.Find("ExitBox").Find("Yes").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;

		entry.callback.AddListener ((eventData) => {
			clickYesUp();
		});
		gPComponent.Find("ExitBox").Find("Yes").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerDown;

		entry.callback.AddListener ((eventData) => {
			clickNoDown();
		});
		gPComponent.Find("ExitBox").Find("No").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;

		entry.callback.AddListener ((eventData) => {
			clickNoUp();
		});
		gPComponent.Find("ExitBox").Find("No").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerDown;

		entry.callback.AddListener ((eventData) => {
			clickCancelDown();
		});
		gPComponent.Find("ExitBox").Find("Cancel").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;

		entry.callback.AddListener ((eventData) => {
			clickCancelUp();
		});
		gPComponent.Find("ExitBox").Find("Cancel").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerDown;

		entry.callback.AddListener ((eventData) => {
			clickHomeDown();
		});
		gPComponent.Find("Home").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;

		entry.callback.AddListener ((eventData) => {
			clickHomeUp();
		});
		gPComponent.Find("Home").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerDown;

		entry.callback.AddListener ((eventData) => {
			clickNextRaceDown();
		});
		gPComponent.Find("NextRace").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;

		entry.callback.AddListener ((eventData) => {
			clickNextRaceUp();
		});
		gPComponent.Find("NextRace").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerDown;

		entry.callback.AddListener ((eventData) => {
			clickRetryRaceDown();
		});
		gPComponent.Find("Retry").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerUp;

		entry.callback.AddListener ((eventData) => {
			clickRetryRaceUp();
		});
		gPComponent.Find("Retry").GetComponent<EventTrigger> ().triggers.Add (entry);

		entry = new EventTrigger.Entry ();
		entry.eventID = EventTriggerType.PointerClick;

		entry.callback.AddListener ((eventData) => {
			gameObject.transform.root.GetComponent<RaceScriptNew>().home();
		});
		raceMultiplayerComponent.Find("Click").GetComponent<EventTrigger> ().triggers.Add (entry);

		// Share cooldown and end-of-race flags go back to their starting state for a fresh race.
		timeShare = 0;
		share = true;
		endRace = false;
		finalView = false;

		// The finish UI stays hidden until WaitABit turns it on after the delay.
		rankingTimeText.gameObject.SetActive (false);
		finishRace.gameObject.SetActive (false);
		backgroundFinishRace.gameObject.SetActive (false);

		raceTme = 0;

		boxEnable = true;
		positionEnable = true;

		// Both components are taken from this GameObject; Update fetches them again if either is
		// null.
		_carController = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
		_carRace = GetComponent<CarRace> ();

		// In mode 3 only the owner's copy, identified by the PhotonView two levels up, uses a
		// rental, so remote copies of the car don't charge the local player. Other modes always
		// use one.
		if (PPC.GetInt ("Game Mode") == 3) {
			if (transform.parent.parent.GetComponent<PhotonView> ().isMine) {
				PPC.SetRentedArtist (PPC.GetInt ("Selected Artist"), PPC.GetRentedArtist (PPC.GetInt ("Selected Artist")) - 1);
				PPC.SetRentedCar (PPC.GetInt ("Selected Car"), PPC.GetRentedCar (PPC.GetInt ("Selected Car")) - 1);
			}
		} else {
			PPC.SetRentedArtist (PPC.GetInt ("Selected Artist"), PPC.GetRentedArtist (PPC.GetInt ("Selected Artist")) - 1);
			PPC.SetRentedCar (PPC.GetInt ("Selected Car"), PPC.GetRentedCar (PPC.GetInt ("Selected Car")) - 1);
		}

		// Counts are clamped at zero after the decrement: a rental at 0 drops to -1 here and is
		// set back to 0.
		if (PPC.GetRentedArtist (PPC.GetInt ("Selected Artist")) < 0) {
			PPC.SetRentedArtist (PPC.GetInt ("Selected Artist"), 0);
		}			

		if (PPC.GetRentedCar (PPC.GetInt ("Selected Car")) < 0) {
			PPC.SetRentedCar (PPC.GetInt ("Selected Car"), 0);
		}	
	}

	void Update() {

		if (_carController == null || _carRace == null) {
			_carController = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
			_carRace = GetComponent<CarRace> ();
		}

		// Nothing below runs while the controller is disabled, so the finish check needs an
		// enabled CarController.
		if (_carController.enabled) {
			// The race is over once the current lap goes past the total; with 3 laps this fires
			// when the counter reaches 4. endRace stays false until WaitABit's delay ends, so the
			// branch runs on every frame in that window, which is why each mode below has its own
			// once-only latch.
			if (_carRace.getCurrentPlayerLap () > (_carRace.getTotalLaps () ) && !endRace) {
				finishText.gameObject.SetActive (true);
				StartCoroutine(WaitABit());
				// The time is read and drawn on every frame of that window; the last read before
				// endRace flips is what stays on screen.
				competitiveTime = gameObject.transform.root.GetComponent<RaceScriptNew> ().getCompetitiveTime ();
				convertNumberImageTimePoints (competitiveTime);
				if (PPC.GetInt ("Game Mode") == 1) {
					if (singlePlayer) {
						// The campaign uses RaceScriptNew's position for this car; scoring then
						// runs once, guarded by singlePlayer.
						position = gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (transform);

						singlePlayer = false;
						if(position == 1){
							// Stars are saved as the Difficult value, and only when that beats
							// what is stored; a win on easier settings never lowers a saved
							// rating.
							if (PPC.GetStars (city, step) < PPC.GetInt ("Difficult")) {
								string stringTemp = string.Empty;
								stringTemp = city + "Star" + step;

								PPC.SetStars (city, step, PPC.GetInt ("Difficult"));
							}
							GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_1");
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_2",1);
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_3",1);
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_4",1);
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_5",1);
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_6",1);
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_7",1);
							if(PPC.GetInt("Selected Car") == 1){
								GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_8");
							}
						} else {
							// Losses are counted across races; the lose branch below shows the
							// balloon text only when this count equals exactly 3.
							PPC.SetInt ("Number Loses",PPC.GetInt("Number Loses")+1);
							GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_9");
						}

						// Only places 1 to 4 get a suffix; any other value keeps whatever suffix
						// the text already showed.
						finishRace.Find("PositionComponent").Find("PositionText").GetComponent<Text>().text = position + "";
						switch (position) {
						case 1:
							finishRace.Find ("PositionComponent").Find ("PositionOrderText").GetComponent<Text> ().text = "st";
							break;
						case 2:
							finishRace.Find ("PositionComponent").Find ("PositionOrderText").GetComponent<Text> ().text = "nd";
							break;
						case 3:
							finishRace.Find ("PositionComponent").Find ("PositionOrderText").GetComponent<Text> ().text = "rd";
							break;
						case 4:
							finishRace.Find ("PositionComponent").Find ("PositionOrderText").GetComponent<Text> ().text = "th";
							break;
						}

						if (position == 1) {
							// Star display for a win: Difficult 3 shows all three, 2 hides Star1,
							// 1 shows only Star3, and any other value leaves the stars unchanged.
							switch (PPC.GetInt ("Difficult")) {
							case 3:
								finishRace.Find ("PositionComponent").Find ("Star1").gameObject.SetActive (true);
								finishRace.Find ("PositionComponent").Find ("Star2").gameObject.SetActive (true);
								finishRace.Find ("PositionComponent").Find ("Star3").gameObject.SetActive (true);

								break;
							case 2:
								finishRace.Find ("PositionComponent").Find ("Star1").gameObject.SetActive (false);
								finishRace.Find ("PositionComponent").Find ("Star2").gameObject.SetActive (true);
								finishRace.Find ("PositionComponent").Find ("Star3").gameObject.SetActive (true);

								break;
							case 1:
								finishRace.Find ("PositionComponent").Find ("Star1").gameObject.SetActive (false);
								finishRace.Find ("PositionComponent").Find ("Star2").gameObject.SetActive (false);
								finishRace.Find ("PositionComponent").Find ("Star3").gameObject.SetActive (true);

								break;
							default:
								break;
							}
						} else {
							if (PPC.GetInt("Number Loses") == 3) {
								loseImage.gameObject.SetActive (false);
								loseText.gameObject.SetActive (true);
							}
							finishRace.Find ("PositionComponent").Find ("Star1").gameObject.SetActive (false);
							finishRace.Find ("PositionComponent").Find ("Star2").gameObject.SetActive (false);
							finishRace.Find ("PositionComponent").Find ("Star3").gameObject.SetActive (false);
						}

						// The reward comes from CalculateReward for this place and is added to the
						// saved Cash straight away, before any multiply action.
						raceCash = CalculateReward.RaceCampaign(position, transform);

						PPC.SetInt ("Cash", PPC.GetInt ("Cash") + raceCash);

						// N0 groups digits with the current culture's separator, and any '.' is
						// then turned into ','; for example 12500 shows as "+ $ 12,500" whether
						// the culture groups with '.' or ','.
						finishRace.Find ("CashComponent").Find ("CashText").GetComponent<Text> ().text = "+ $ " +
						string.Format ("{0:N0}", raceCash).Replace (".", ",");

						// Splits the time into digits; for example 83.456 s gives min 1, seconds
						// 23 and milliseconds 456, shown as "01:23:456".
						int minuteTens, minuteUnits, secondTens, secondUnits, milliHundreds, milliTens, milliUnits;

						int min = (int)competitiveTime / 60;
						float sec = competitiveTime % 60;
						int seconds = (int)sec;
						float milisec = competitiveTime % 1;

						minuteTens = min / 10;
						minuteUnits = min % 10;
						secondTens = seconds / 10;
						secondUnits = seconds % 10;
						milisec = milisec * 1000;
						milliHundreds = (int)milisec / 100;
						milliTens = ((int)milisec % 100) / 10;
						milliUnits = (int)milisec % 10;


						finishRace.Find ("TimeComponent").Find ("TimeText").GetComponent<Text> ().text = minuteTens + "" + minuteUnits + ":" + secondTens + "" + secondUnits + ":" + milliHundreds + "" + milliTens + "" + milliUnits;

						// A stored record of 0 means none yet, so the first finish always becomes
						// the record; after that only a smaller time replaces it.
						if (((competitiveTime) < PPC.GetRecord(city,step))||PPC.GetRecord(city,step) == 0) {
							PPC.SetRecord (city, step, competitiveTime);

							finishRace.Find ("TimeComponent").Find ("NewRecord").gameObject.SetActive (true);
						} else {
							finishRace.Find ("TimeComponent").Find ("NewRecord").gameObject.SetActive (false);
						}
					}
				} else if(PPC.GetInt("Game Mode") == 2) {
					if(!grandPrixPoints){
						// Grand-prix scoring runs once per race behind grandPrixPoints and awards
						// points by finishing place.
						position = gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (transform);
						grandPrixPoints = true;

						List<int> gpPoints = new List<int> { PPC.GetGPPoints ("1"), PPC.GetGPPoints ("2"), PPC.GetGPPoints ("3"), PPC.GetGPPoints ("4") };
						List<int> sortedPoints = gpPoints.OrderByDescending (x => x).ToList ();

						Transform[] cars = gameObject.transform.root.GetComponent<RaceScriptNew> ().getCars ();

						// Counts a victory only when the car in slot 0 finished first and is the
						// player car.
						if(gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (cars [0]) == 1 && RaceScriptNew.isPlayerCar (cars [0].name)){
							PPC.SetInt ("Number Victories", PPC.GetInt ("Number Victories") + 1);
						}
							
						positionRace.GetComponent<Text> ().text = position + "";

						switch (position) {
						case 1:
							positionOrderRace.GetComponent<Text> ().text = "st";
							break;
						case 2:
							positionOrderRace.GetComponent<Text> ().text = "nd";
							break;
						case 3:
							positionOrderRace.GetComponent<Text> ().text = "rd";
							break;
						case 4:
							positionOrderRace.GetComponent<Text> ().text = "th";
							break;
						default:
							break;
						}

						// Car slot x matches the saved keys "GP Points x+1" and "Artist ID x+1".
						// Places 1 to 4 earn 4, 3, 2 and 1 points; for example, if slot 2 finishes
						// first holding 7, the board shows 7, the saved total becomes 11 and
						// rollbackPoints1 keeps 7.
						for (int x = 0; x < cars.Length; x++) {

							if (gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (cars [x]) == 1) {
								name1Race.GetComponent<Text> ().text = cars [x].Find("PlayerArtists").GetComponent<SelectedArtistControll> ().getArtistName(PPC.GetInt ("Artist ID "+ (x + 1)));

								// pointsTemp holds the total before this race and is shown on the
								// board. rollbackPoints holds the same value so resetGPPoints can roll the
								// race back on Retry.
								pointsTemp1 = PPC.GetInt("GP Points " + (x + 1));
								rollbackPoints1 = PPC.GetInt("GP Points " + (x + 1));
								PPC.SetInt ("GP Points " + (x + 1), PPC.GetInt ("GP Points " + (x + 1)) + 4);
								_totalPoints1.text = pointsTemp1.ToString();

								if(RaceScriptNew.isPlayerCar(cars [x].name)){
									// The player's row is tinted white at alpha 66/255; other rows
									// keep their existing colour.
									granPrixComponent.Find("RaceQualification").Find("Position"+1).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (66f/255f));
								}
							} else if(gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (cars [x]) == 2) {
								name2Race.GetComponent<Text> ().text = cars [x].Find("PlayerArtists").GetComponent<SelectedArtistControll> ().getArtistName(PPC.GetInt ("Artist ID "+ (x + 1)));

								pointsTemp2 = PPC.GetInt("GP Points " + (x + 1));
								rollbackPoints2 = PPC.GetInt("GP Points " + (x + 1));
								PPC.SetInt ("GP Points " + (x + 1), PPC.GetInt ("GP Points " + (x + 1)) + 3);
								_totalPoints2.text = pointsTemp2.ToString();

								if(RaceScriptNew.isPlayerCar(cars [x].name)){
									granPrixComponent.Find("RaceQualification").Find("Position"+2).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (66f/255f));
								}
							} else if(gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (cars [x]) == 3) {
								name3Race.GetComponent<Text> ().text = cars [x].Find("PlayerArtists").GetComponent<SelectedArtistControll> ().getArtistName(PPC.GetInt ("Artist ID "+ (x + 1)));

								pointsTemp3 = PPC.GetInt("GP Points " + (x + 1));
								rollbackPoints3 = PPC.GetInt("GP Points " + (x + 1));
								PPC.SetInt ("GP Points " + (x + 1), PPC.GetInt ("GP Points " + (x + 1)) + 2);
								_totalPoints3.text = pointsTemp3.ToString();

								if(RaceScriptNew.isPlayerCar(cars [x].name)){
									granPrixComponent.Find("RaceQualification").Find("Position"+3).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (66f/255f));
								}
							} else if(gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (cars [x]) == 4) {
								name4Race.GetComponent<Text> ().text = cars [x].Find("PlayerArtists").GetComponent<SelectedArtistControll> ().getArtistName(PPC.GetInt ("Artist ID "+ (x + 1)));

								pointsTemp4 = PPC.GetInt("GP Points " + (x + 1));
								rollbackPoints4 = PPC.GetInt("GP Points " + (x + 1));
								PPC.SetInt ("GP Points " + (x + 1), PPC.GetInt ("GP Points " + (x + 1)) + 1);
								_totalPoints4.text = pointsTemp4.ToString();

								if(RaceScriptNew.isPlayerCar(cars [x].name)){
									granPrixComponent.Find("RaceQualification").Find("Position"+4).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (66f/255f));
								}
							}
						}
					}
						
					// Effect volume is dropped to 0.1 only while the background is switched on,
					// then restored at once, so only code reading it during that activation sees
					// the lower value.
					effectVolumeTemp = PPC.GetFloat ("Effect volume");
					PPC.SetFloat ("Effect volume", 0.1f);

					backgroundFinishRace.gameObject.SetActive (true);

					PPC.SetFloat ("Effect volume", effectVolumeTemp);

					// Called every frame here; checkSound keeps the sounds to one spawn.
					playSounds ();

					// Hands the finished car over to waypoint-following AI so it keeps driving
					// behind the result panel; these switches repeat every frame the branch runs.
					transform.GetComponent<CarUserControl>().enabled = false;
					transform.GetComponent<WaypointProgressTracker>().enabled = true;
					transform.GetComponent<CarAIControl> ().enabled = true;

					// The standings block runs once and ranks the four saved totals, including
					// this race's points.
					if(grandPrixPoints5){

						Transform[] cars =  gameObject.transform.root.GetComponent<RaceScriptNew> ().getCars ();

						List<int> gpPoints = new List<int> { PPC.GetGPPoints ("1"), PPC.GetGPPoints ("2"), PPC.GetGPPoints ("3"), PPC.GetGPPoints ("4") };
						List<int> sortedPoints = gpPoints.OrderByDescending (x => x).ToList ();

						// The cards start at 5, which is no real slot (0 to 3), so the "x != card"
						// filters exclude nothing until a slot is taken. Within one pass a later
						// slot with the same total overwrites an earlier one, and later passes
						// skip the slots already taken; totals 10, 10, 6, 3 give card1 = 1 in pass
						// one and card2 = 0 in pass two.
						int card1 = 5, card2 = 5, card3 = 5, card4 = 5;
						Transform setCar = null;
						int view = 0;

						for (int x = 0; x < 4; x++) {
							if(PPC.GetInt("GP Points "+ (x+1)) == sortedPoints[0]){
								name1GP.GetComponent<Text> ().text = cars [x].Find("PlayerArtists").GetComponent<SelectedArtistControll> ().getArtistName(PPC.GetInt ("Artist ID "+ (x + 1)));
								_totalPoints1.text = sortedPoints [0].ToString ()+" pts";
								card1 = x;
								// setCar ends as the last slot matching the top total; the
								// final-race check below uses it to decide whether the player won
								// the grand prix.
								setCar = cars[x];
								if(RaceScriptNew.isPlayerCar(cars [x].name)){
									// view records the player's standing (1 to 4) and chooses the
									// reward tier below; it stays 0 if no player car matches.
									view = 1;

									positionGP.GetComponent<Text>().text = "1";

									positionOrderGP.GetComponent<Text> ().text = "st";
									gPResultComponent.Find ("PositionText").GetComponent<Text>().text = "1";
									gPResultComponent.Find ("PositionOrderText").GetComponent<Text>().text = "st";

									granPrixComponent.Find("GPQualification").Find("Position"+1).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (66f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+2).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+3).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+4).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
								}
							}
						}
						for (int x = 0; x < 4; x++) {
							if(PPC.GetInt("GP Points "+ (x+1)) == sortedPoints[1] && x != card1){
								name2GP.GetComponent<Text> ().text = cars [x].Find("PlayerArtists").GetComponent<SelectedArtistControll> ().getArtistName(PPC.GetInt ("Artist ID "+ (x + 1)));
								_totalPoints2.text = sortedPoints [1].ToString ()+" pts";
								card2 = x;
								if(RaceScriptNew.isPlayerCar(cars [x].name)){
									view = 2;

									positionGP.GetComponent<Text>().text = "2";

									positionOrderGP.GetComponent<Text> ().text = "nd";
									gPResultComponent.Find ("PositionText").GetComponent<Text>().text = "2";
									gPResultComponent.Find ("PositionOrderText").GetComponent<Text>().text = "nd";

									granPrixComponent.Find("GPQualification").Find("Position"+1).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+2).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (66f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+3).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+4).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
								}
							}
						}
						for (int x = 0; x < 4; x++) {
							if(PPC.GetInt("GP Points "+ (x+1)) == sortedPoints[2] && x != card1 && x != card2){
								name3GP.GetComponent<Text> ().text = cars [x].Find("PlayerArtists").GetComponent<SelectedArtistControll> ().getArtistName(PPC.GetInt ("Artist ID "+ (x + 1)));
								_totalPoints3.text = sortedPoints [2].ToString ()+" pts";
								card3 = x;
								if(RaceScriptNew.isPlayerCar(cars [x].name)){
									view = 3;
									positionGP.GetComponent<Text>().text = "3";

									positionOrderGP.GetComponent<Text> ().text = "rd";
									gPResultComponent.Find ("PositionText").GetComponent<Text>().text = "3";
									gPResultComponent.Find ("PositionOrderText").GetComponent<Text>().text = "rd";

									granPrixComponent.Find("GPQualification").Find("Position"+1).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+2).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+3).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (66f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+4).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
								}
							}
						}
						for (int x = 0; x < 4; x++) {
							if(PPC.GetInt("GP Points "+ (x+1)) == sortedPoints[3] && x != card1 && x != card2 && x != card3){
								name4GP.GetComponent<Text> ().text = cars [x].Find("PlayerArtists").GetComponent<SelectedArtistControll> ().getArtistName(PPC.GetInt ("Artist ID "+ (x + 1)));
								_totalPoints4.text = sortedPoints [3].ToString ()+" pts";
								card4 = x;
								if(RaceScriptNew.isPlayerCar(cars [x].name)){
									view = 4;
									positionGP.GetComponent<Text>().text = "4";

									positionOrderGP.GetComponent<Text> ().text = "th";
									gPResultComponent.Find ("PositionText").GetComponent<Text>().text = "4";
									gPResultComponent.Find ("PositionOrderText").GetComponent<Text>().text = "th";

									granPrixComponent.Find("GPQualification").Find("Position"+1).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+2).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+3).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (0f/255f));
									granPrixComponent.Find("GPQualification").Find("Position"+4).GetComponent<RawImage>().color = new Color(1f, 1f, 1f, (66f/255f));
								}
							}
						}

						// The coins collected in this race are added to the saved Coins total.
						PPC.SetInt("Coins", PPC.GetInt("Coins") + gameObject.transform.root.GetComponent<RaceScriptNew> ().getCoins() );

						gPComponent.Find ("NextRace").gameObject.SetActive (true);
						gPComponent.Find ("Home").gameObject.SetActive (true);

						// Cash and the end-of-GP stars are settled only when the current step
						// equals the total number of races, meaning the last race of the grand
						// prix.
						if(gameObject.transform.root.GetComponent<RacesConstantsScript>().getTotalRaces() == gameObject.transform.root.GetComponent<RacesConstantsScript>().getStep()){
							if (RaceScriptNew.isPlayerCar (setCar.name)) {
								// The city rating is saved under the "Selected City" value plus
								// "Star", set to the Difficult level.
								PPC.SetInt (PPC.GetString ("Selected City") + "Star", PPC.GetInt ("Difficult"));

								// End-result stars are shown by hiding each star's first child:
								// Difficult 1 hides only Star1's, 2 hides Star1's and Star2's, 3
								// hides all three.
								switch (PPC.GetInt ("Difficult")) {
								case 1:
									gPResultComponent.Find ("RedLine").Find ("Star1").GetChild (0).gameObject.SetActive (false);
									gPResultComponent.Find ("RedLine").Find ("Star2").GetChild (0).gameObject.SetActive (true);
									gPResultComponent.Find ("RedLine").Find ("Star3").GetChild (0).gameObject.SetActive (true);
									break;
								case 2:
									gPResultComponent.Find ("RedLine").Find ("Star1").GetChild (0).gameObject.SetActive (false);
									gPResultComponent.Find ("RedLine").Find ("Star2").GetChild (0).gameObject.SetActive (false);
									gPResultComponent.Find ("RedLine").Find ("Star3").GetChild (0).gameObject.SetActive (true);
									break;
								case 3:
									gPResultComponent.Find ("RedLine").Find ("Star1").GetChild (0).gameObject.SetActive (false);
									gPResultComponent.Find ("RedLine").Find ("Star2").GetChild (0).gameObject.SetActive (false);
									gPResultComponent.Find ("RedLine").Find ("Star3").GetChild (0).gameObject.SetActive (false);
									break;
								default:
									break;
								}

								raceCash = CalculateReward.RaceGrandPrix(view, transform);

								PPC.SetInt ("Cash", PPC.GetInt ("Cash") + raceCash);

								gPResultComponent.Find("Cash").Find ("Money").GetComponent<Text>().text = "+ $ " +
								string.Format("{0:N0}", raceCash).Replace(".",",");

								GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_1");

								GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_2",6);
								GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_3",6);
								GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_4",6);
								GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_5",6);
								GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_6",6);
								GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_7",6);

								if(PPC.GetInt("Selected Car") == 1){
									GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_8");
								}
							} else {

								// When the player does not lead, places 2 and 3 (and 0 if not
								// found) still use the RaceGrandPrix table, and only 4th falls
								// through to RaceGrandPrixLose.
								GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_9");

								if(view != 4){
									raceCash = CalculateReward.RaceGrandPrix(view, transform);
								} else {
									raceCash = CalculateReward.RaceGrandPrixLose(transform);
								}

								PPC.SetInt ("Cash", PPC.GetInt ("Cash") + raceCash);

								gPResultComponent.Find("Cash").Find ("Money").GetComponent<Text>().text = "+ $ " +
								string.Format("{0:N0}", raceCash).Replace(".",",");
							}
						}

						grandPrixPoints5 = false;
					}
				} else if(PPC.GetInt("Game Mode") == 3){
					if(!multiplayerPoints){
						finishRaceMultiplayer.gameObject.SetActive (true);
						// Multiplayer place comes from CarRace's own MultiplayerPosition, not from
						// RaceScriptNew.
						position = _carRace.MultiplayerPosition;
						multiplayerPoints = true;

						if (position == 1) {
							multiplayerPositionText.text = position + "";
							multiplayerPositionOrderText.text = "st";

							GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_1");

							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_2",1);
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_3",1);
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_4",1);
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_5",1);
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_6",1);
							GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_7",1);

							if(PPC.GetInt("Selected Car") == 1){
								GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_8");
							}
						} else if(position == 2){
							multiplayerPositionText.text = position + "";
							multiplayerPositionOrderText.text = "nd";
							GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_9");
						} else if(position == 3){
							multiplayerPositionText.text = position + "";
							multiplayerPositionOrderText.text = "rd";
							GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_9");
						} else if(position == 4){
							multiplayerPositionText.text = position + "";
							multiplayerPositionOrderText.text = "th";
							GPGManagerScript.Instance.UnlockAchievement("ACHIEVEMENT_ID_9");
						}

						// Ladder points depend on how many cars started: with 2 cars ±5, with 3
						// cars +5/0/-5, with 4 cars +10/+5/-5/-10; any other count gives 0.
						int carsAmount = gameObject.transform.root.GetComponent<RaceScriptNew> ().getStartCarsCount ();

						if (position == 1) {
							// A multiplayer win adds to the LEADERWINS count, and the new total is
							// reported to the first leaderboard.
							PPC.SetInt("LEADERWINS", PPC.GetInt("LEADERWINS") + 1);
							GPGManagerScript.Instance.ReportScore ("LEADERBOARD_ID_1", PPC.GetInt ("LEADERWINS"));
						}
							
						int win = 0;
						switch (carsAmount) {
						case 2:
							if (position == 1) {
								win = 5;
							} else  {
								win = -5;
							} 
							break;
						case 3:
							if (position == 1) {
								win = 5;
							} else if (position == 2) {
								win = 0;
							} else {
								win = -5;
							}
							break;
						case 4:
							if (position == 1) {
								win = 10;
							} else if (position == 2) {
								win = 5;
							} else if (position == 3) {
								win = -5;
							} else {
								win = -10;
							}
							break;
						}

						// The ladder total is clamped at zero; for example, 3 points with a 4th
						// place of 4 gives -7, which is saved as 0 before reporting.
						PPC.SetInt("LEADERPOINTS", PPC.GetInt("LEADERPOINTS") + win);
						if(PPC.GetInt("LEADERPOINTS") < 0){
							PPC.SetInt("LEADERPOINTS", 0);
						}
						GPGManagerScript.Instance.ReportScore ("LEADERBOARD_ID_2", PPC.GetInt ("LEADERPOINTS"));

						raceCash = CalculateReward.RaceMultiplayer(position, transform);

						PPC.SetInt ("Cash", PPC.GetInt ("Cash") + raceCash);

						multiplayerCash.GetComponent<Text>().text = "+ $ " +
						string.Format("{0:N0}", raceCash).Replace(".",",");

						// Unlike the grand prix, only the waypoint tracker is switched on here;
						// CarAIControl keeps its current state.
						transform.GetComponent<CarUserControl>().enabled = false;
						transform.GetComponent<WaypointProgressTracker>().enabled = true;
					}
				}
			}
		}

		// Runs on the frame after WaitABit sets testCheck. Mode 1 shows the position and points
		// panels; every other mode, 3 included, takes the grand-prix branch.
		if (testCheck) {
			finalView = true;
			testCheck = false;
			if (PPC.GetInt ("Game Mode") == 1) {
				positionComponent.gameObject.SetActive (true);
				granPrixComponent.gameObject.SetActive (false);
				pointsComponent.gameObject.SetActive (true);
			} else {
				granPrixComponent.gameObject.SetActive (true);
				granPrixRaceComponent.gameObject.SetActive (true);
				positionComponent.gameObject.SetActive (false);
				pointsComponent.gameObject.SetActive (false);
				// On step 6 NextRace's triggers are cleared, which drops the nextRaceAd click and
				// the pressed-look handlers added in Start, and a single click that opens the
				// end-results panel takes their place.
				if (step == 6) {
					gPComponent.Find ("NextRace").GetComponent<EventTrigger> ().triggers.Clear ();
					EventTrigger.Entry entry = new EventTrigger.Entry ();
					entry.eventID = EventTriggerType.PointerClick;

					entry.callback.AddListener ((eventData) => { 
						clickGPQualification();
					});
					gPComponent.Find ("NextRace").GetComponent<EventTrigger> ().triggers.Add (entry);
				}

				// The title checks for an exact "Chicago"; any other city gets the other title.
				if (city.Equals ("Chicago")) {
					gPComponent.Find ("Title").GetComponent<Text> ().text = "GP CHICAGO QUALIFICATION";
				} else {
					gPComponent.Find ("Title").GetComponent<Text> ().text = "GP NEW YORK QUALIFICATION";
				}
			}
		}

		raceTme += Time.deltaTime;
	
		// The share cooldown lasts about 3 seconds of frame time and then resets itself.
		if (!share) {
			timeShare += Time.deltaTime;

			if(timeShare > 3){
				share = true;
				timeShare = 0;
			}
		}
	}

	/// <summary>
	/// Bars are siblings of positionGP under the GP qualification panel. The player's bar gets an
	/// opaque white frame with a teal fill; any other car gets a transparent frame with a dark grey
	/// fill.
	/// </summary>
	private void setBarColor(Transform transformCar, int idBar){
		if (RaceScriptNew.isPlayerCar (transformCar.name)) {
			positionGP.parent.Find ("Bar" + idBar).GetComponent<RawImage> ().color = new Color (1f, 1f, 1f, 1f);
			positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).GetComponent<RawImage> ().color = new Color (79f / 255f, 178f / 255f, 194f / 255f, 1);
		} else {
			positionGP.parent.Find ("Bar" + idBar).GetComponent<RawImage> ().color = new Color (0f, 0f, 0f, 0f);
			positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).GetComponent<RawImage> ().color = new Color (46f / 255f, 46f / 255f, 46f / 255f, 1);

		}
	}

	/// <summary>
	/// Hides all three markers, then shows one for the car numbered idCar: equal places show Line,
	/// before &gt; after shows Up (for example 3 to 1), and before &lt; after shows Down.
	/// </summary>
	private void setSinalPosition(int idBar, int idCar){
		positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Line").gameObject.SetActive (false);
		positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Up").gameObject.SetActive (false);
		positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Down").gameObject.SetActive (false);

		switch (idCar) {
		case 1:
			if (posBefore1 == posAfter1) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Line").gameObject.SetActive (true);
			} else if (posBefore1 > posAfter1) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Up").gameObject.SetActive (true);
			} else if (posBefore1 < posAfter1) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Down").gameObject.SetActive (true);
			}
			break;
		case 2:
			if (posBefore2 == posAfter2) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Line").gameObject.SetActive (true);
			} else if (posBefore2 > posAfter2) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Up").gameObject.SetActive (true);
			} else if (posBefore2 < posAfter2) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Down").gameObject.SetActive (true);
			}
			break;
		case 3:
			if (posBefore3 == posAfter3) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Line").gameObject.SetActive (true);
			} else if (posBefore3 > posAfter3) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Up").gameObject.SetActive (true);
			} else if (posBefore3 < posAfter3) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Down").gameObject.SetActive (true);
			}
			break;
		case 4:
			if (posBefore4 == posAfter4) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Line").gameObject.SetActive (true);
			} else if (posBefore4 > posAfter4) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Up").gameObject.SetActive (true);
			} else if (posBefore4 < posAfter4) {
				positionGP.parent.Find ("Bar" + idBar).Find ("Bar" + idBar).Find ("Down").gameObject.SetActive (true);
			}
			break;
		}
	}

	/// <summary>
	/// Bounces the bar's Y scale: down past -0.9 at 18 units/s, up to 0.7 at 20, down again, then
	/// up to 1 at 16, and finally snaps to exactly 1. The first drop from 1 takes about 0.1 s.
	/// </summary>
	IEnumerator setLoopBar (int idBar, float delay) {
		yield return new WaitForSeconds(delay);

		while (positionGP.parent.Find ("Bar" + idBar).localScale.y > -0.9f) {
			positionGP.parent.Find ("Bar" + idBar).localScale = new Vector3 (1f, positionGP.parent.Find ("Bar" + idBar).localScale.y - Time.deltaTime * 18f, 1f);
			// Each step waits at least one frame; waiting one deltaTime keeps the speeds close to
			// per-second rates.
			yield return new WaitForSeconds (Time.deltaTime);
		}

		while (positionGP.parent.Find ("Bar" + idBar).localScale.y < 0.7f) {
			positionGP.parent.Find ("Bar" + idBar).localScale = new Vector3 (1f, positionGP.parent.Find ("Bar" + idBar).localScale.y + Time.deltaTime * 20f, 1f);
			yield return new WaitForSeconds (Time.deltaTime);
		}

		while (positionGP.parent.Find ("Bar" + idBar).localScale.y > -0.9f) {
			positionGP.parent.Find ("Bar" + idBar).localScale = new Vector3 (1f, positionGP.parent.Find ("Bar" + idBar).localScale.y - Time.deltaTime * 18f, 1f);
			yield return new WaitForSeconds (Time.deltaTime);
		}

		while (positionGP.parent.Find ("Bar" + idBar).localScale.y < 1f) {
			positionGP.parent.Find ("Bar" + idBar).localScale = new Vector3 (1f, positionGP.parent.Find ("Bar" + idBar).localScale.y + Time.deltaTime * 16f, 1f);
			yield return new WaitForSeconds (Time.deltaTime);
		}

		// The snap removes any overshoot left by the last frame's step.
		positionGP.parent.Find ("Bar" + idBar).localScale = new Vector3 (1f, 1f, 1f);
	}

	/// <summary>
	/// Switches the object on after the delay; the caller must keep it alive until then, because
	/// the coroutine runs the SetActive call without checking it.
	/// </summary>
	IEnumerator setActiveObject (GameObject obj, float delay) {
		yield return new WaitForSeconds(delay);

		obj.SetActive (true);
	}

	/// <summary>
	/// Copies the bottom-left 910x512 pixels of the given RenderTexture into an RGB24 texture and
	/// writes it as PNG to Screenshot.png under persistentDataPath, replacing any earlier file. The
	/// texture must be at least that size for ReadPixels.
	/// </summary>
	void save(RenderTexture texture) {
		int width = 910;
		int height = 512;

		tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		// ReadPixels reads from whichever RenderTexture is active, so the target is made active
		// first and set back to null once the bytes are taken.
		RenderTexture.active = texture;
		tex.ReadPixels(new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();

		var bytes = tex.EncodeToPNG();
		RenderTexture.active = null;
		File.WriteAllBytes(Application.persistentDataPath + "/Screenshot.png", bytes);
	}

	/// <summary>
	/// Shifts the percentage by difficulty, then rolls 0 to 99. Below 6 it subtracts 6 - d, from 6
	/// up it adds d - 5; for example 50 becomes 47 at d = 3 (48 passing rolls) and 53 at d = 8.
	/// </summary>
	private bool getChance(int porcentage){
		int d = PPC.GetInt ("Difficult");
		// A new Random per call is seeded from the clock, so calls in quick succession can give
		// the same roll.
		System.Random r = new System.Random ();

		if (d < 6) {
			porcentage = porcentage - ((d - 6) * -1);
		} else {
			porcentage = porcentage + (d - 5);
		}

		if (r.Next (100) <= porcentage) {
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// Splits a value into its four digit holders; for example 4729 gives w = 4, points = 7, x = 2
	/// and y = 9. It assumes values up to 9999, since each holder is picked by digit index.
	/// </summary>
	private void convertNumberImageGlobalPoints(int points){
		int x, y, w;

		w = points / 1000;
		points = points % 1000;
		x = points % 100;
		points = points / 100;
		y = x % 10;
		x = x / 10;

		// Holders are cleared first because setNumberImage only switches the chosen child on;
		// without clearing, earlier digits would stay visible.
		clearNumberImage (unidadeGlobalPoints);
		clearNumberImage (dezenaGlobalPoints);
		clearNumberImage (centenaGlobalPoints);
		clearNumberImage (milharGlobalPoints);

		setNumberImage (unidadeGlobalPoints, y);
		setNumberImage (dezenaGlobalPoints, x);
		setNumberImage (centenaGlobalPoints, points);
		setNumberImage (milharGlobalPoints, w);
	}

	/// <summary>
	/// Same time split as the campaign text, drawn into seven digit holders: two for minutes, two
	/// for seconds, three for milliseconds.
	/// </summary>
	private void convertNumberImageTimePoints(float time){
		int minuteTens, minuteUnits, secondTens, secondUnits, milliHundreds, milliTens, milliUnits;

		int min = (int)time / 60;
		float sec = time % 60;
		int seconds = (int)sec;
		float milisec = time % 1;

		minuteTens = min / 10;
		minuteUnits = min % 10;
		secondTens = seconds / 10;
		secondUnits = seconds % 10;
		milisec = milisec * 1000;
		milliHundreds = (int)milisec / 100;
		milliTens = ((int)milisec % 100) / 10;
		milliUnits = (int)milisec % 10;

		clearNumberImage (timeM1);
		clearNumberImage (timeM2);
		clearNumberImage (timeS1);
		clearNumberImage (timeS2);
		clearNumberImage (timec1);
		clearNumberImage (timec2);
		clearNumberImage (timec3);

		setNumberImage (timeM1, minuteTens);
		setNumberImage (timeM2, minuteUnits);
		setNumberImage (timeS1, secondTens);
		setNumberImage (timeS2, secondUnits);
		setNumberImage (timec1, milliHundreds);
		setNumberImage (timec2, milliTens);
		setNumberImage (timec3, milliUnits);
	}

	/// <summary>
	/// The digit value is used directly as the child index, so each holder needs children for 0 to
	/// 9 in order.
	/// </summary>
	private void setNumberImage(Transform numberObject, int number){
		numberObject.GetChild (number).gameObject.SetActive (true);
	}

	private void clearNumberImage(Transform numberObject){
		for (int i = 0; i < numberObject.childCount; i++) {
			numberObject.GetChild (i).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Child 0 is the plus sign and child 1 the minus; nothing is cleared first, so the caller
	/// hides the other sign.
	/// </summary>
	private void setSinalImage(Transform numberObject, bool plus){
		if (plus) {
			numberObject.GetChild (0).gameObject.SetActive (true);
		} else {
			numberObject.GetChild (1).gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Hides the multiply buttons on all three result panels.
	/// </summary>
	public void multiplyDeactivate(){
		finishRace.Find ("CashComponent").Find ("MultiplyMoney").gameObject.SetActive (false);
		raceMultiplayerComponent.Find ("MultiplyMoney").gameObject.SetActive (false);
		gPResultComponent.Find ("MultiplyMoney").gameObject.SetActive (false);
	}

	/// <summary>
	/// Tells RaceScriptNew the race is not in its starting state.
	/// </summary>
	void showBox(){
		gameObject.transform.root.GetComponent<RaceScriptNew> ().setStartRace (false);
	}
	/// <summary>
	/// Opens the narrative and plays the box sound only on the first click of a race; Start resets
	/// boxEnable.
	/// </summary>
	public void boxClick(){
		if (boxEnable) {
			narrativeBox ();
			Instantiate (soundBox);
			boxEnable = false;
		}
	}
	/// <summary>
	/// Pays 1000 + coins × 80 + Difficult × 300 + (4 / position) × 200 using integer division, so
	/// places 1 to 4 give 800, 400, 200 and 200. For example, 5 coins, Difficult 2 and 3rd place
	/// give 1000 + 400 + 600 + 200 = 2200. A position of 0 would throw a DivideByZeroException.
	/// </summary>
	public void positionClick(){
		if (positionEnable) {
			positionEnable = false;
			int finalMoney = 1000;

			int coinCash = gameObject.transform.root.GetComponent<RaceScriptNew> ().getCoins () * 80;
			int difficultCash = PPC.GetInt ("Difficult") * 300;
			int positionCash = (4 / position) * 200;

			int moneyTotal = finalMoney + coinCash + difficultCash + positionCash;
			if (moneyTotal < 0)
				moneyTotal = 0;
			
			PPC.SetInt ("Cash", PPC.GetInt ("Cash") + moneyTotal);

			cashText.text = "+$" + string.Format("{0:N0}", moneyTotal).Replace(".",",");

			// A win goes to the difficulty panel labelled with the step name first; any other
			// place goes straight to the box panel.
			if (position == 1) {
				difficultComponent.gameObject.SetActive (true);
				difficultComponent.Find ("Crow").Find("Text").GetComponent<Text> ().text = gameObject.transform.root.GetComponent<RaceScriptNew> ().getStepName ();
			} else {
				boxComponent.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Moves from the difficulty panel to the box panel after a win.
	/// </summary>
	public void difficultClick(){
		boxComponent.gameObject.SetActive (true);
	}

	/// <summary>
	/// Replaces the points panel with the win or lose narrative; only the lose path spawns a sound.
	/// </summary>
	public void narrativeBox(){
		downBar.gameObject.SetActive (true);
		pointsComponent.gameObject.SetActive (false);
		if (position == 1) {
			narrativeWin.gameObject.SetActive (true);
		} else {
			narrativeLose.gameObject.SetActive (true);
			Instantiate (loseSound);
		}
	}

	/// <summary>
	/// On step 6 a win swaps the balloon image for a text that names the city.
	/// </summary>
	public void finishRaceClick(){
		if (position == 1) {
			finishRace.Find ("NarrativeFinishWin").gameObject.SetActive (true);
			finishRace.Find ("NarrativeFinishLose").gameObject.SetActive (false);

			if (step == 6) {
				finishRace.Find ("NarrativeFinishWin").Find ("Balloon").Find ("RawImage").gameObject.SetActive (false);
				finishRace.Find ("NarrativeFinishWin").Find ("Balloon").Find ("Text").gameObject.SetActive (true);
				finishRace.Find ("NarrativeFinishWin").Find ("Balloon").Find ("Text").GetComponent<Text> ().text = "Great man! Keep it up! \nYou finished "+city+"!";
			}
		} else {
			finishRace.Find ("NarrativeFinishWin").gameObject.SetActive (false);
			finishRace.Find ("NarrativeFinishLose").gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Shows the GP standings panel after a tap on the race qualification panel.
	/// </summary>
	private void clickRaceQualification(){
		gPComponent.gameObject.SetActive (true);
	}

	/// <summary>
	/// Opens the end-results panel; it is wired to NextRace only on step 6.
	/// </summary>
	private void clickGPQualification(){
		gPResultComponent.gameObject.SetActive (true);
	}

	private void clickRetryRaceDown(){
		gPComponent.Find ("Retry").GetComponent<RawImage>().enabled = false;
		gPComponent.Find ("Retry").transform.GetChild (0).gameObject.SetActive (true);
	}

	/// <summary>
	/// Along with the release look, this rolls the grand-prix points back to their values before
	/// the race; the click entry calls retryRace separately.
	/// </summary>
	private void clickRetryRaceUp(){
		gPComponent.Find ("Retry").GetComponent<RawImage>().enabled = true;
		gPComponent.Find ("Retry").transform.GetChild (0).gameObject.SetActive (false);

		resetGPPoints (gameObject.transform.root.GetComponent<RaceScriptNew> ().getCars ());
	}

	private void clickNextRaceDown(){
		gPComponent.Find ("NextRace").GetComponent<RawImage>().enabled = false;
		gPComponent.Find ("NextRace").transform.GetChild (0).gameObject.SetActive (true);
	}

	private void clickNextRaceUp(){
		gPComponent.Find ("NextRace").GetComponent<RawImage>().enabled = true;
		gPComponent.Find ("NextRace").transform.GetChild (0).gameObject.SetActive (false);
	}

	private void clickHomeDown(){
		gPComponent.Find ("Home").GetComponent<RawImage>().enabled = false;
		gPComponent.Find ("Home").transform.GetChild (0).gameObject.SetActive (true);
	}

	private void clickHomeUp(){
		gPComponent.Find ("Home").GetComponent<RawImage>().enabled = true;
		gPComponent.Find ("Home").transform.GetChild (0).gameObject.SetActive (false);
	}

	private void clickYesDown(){
		gPComponent.Find ("ExitBox").Find ("Yes").GetComponent<RawImage>().enabled = false;
		gPComponent.Find ("ExitBox").Find ("Yes").transform.GetChild (0).gameObject.SetActive (true);
	}

	private void clickYesUp(){
		gPComponent.Find ("ExitBox").Find ("Yes").GetComponent<RawImage>().enabled = true;
		gPComponent.Find ("ExitBox").Find ("Yes").transform.GetChild (0).gameObject.SetActive (false);
	}

	private void clickNoDown(){
		gPComponent.Find ("ExitBox").Find ("No").GetComponent<RawImage>().enabled = false;
		gPComponent.Find ("ExitBox").Find ("No").transform.GetChild (0).gameObject.SetActive (true);
	}

	private void clickNoUp(){
		gPComponent.Find ("ExitBox").Find ("No").GetComponent<RawImage>().enabled = true;
		gPComponent.Find ("ExitBox").Find ("No").transform.GetChild (0).gameObject.SetActive (false);
	}

	private void clickCancelDown(){
		gPComponent.Find ("ExitBox").Find ("Cancel").GetComponent<RawImage>().enabled = false;
		gPComponent.Find ("ExitBox").Find ("Cancel").transform.GetChild (0).gameObject.SetActive (true);
	}

	private void clickCancelUp(){
		gPComponent.Find ("ExitBox").Find ("Cancel").GetComponent<RawImage>().enabled = true;
		gPComponent.Find ("ExitBox").Find ("Cancel").transform.GetChild (0).gameObject.SetActive (false);
	}

	/// <summary>
	/// This undoes the grand prix points added by this race by writing back the aux snapshots. It
	/// picks the snapshot by the car's finishing position, which RaceScriptNew keeps from the
	/// player's finish on.
	/// </summary>
	public void resetGPPoints(Transform[] cars){
		// Car slot x gets back the snapshot for the place it finished in this race; for example,
		// if slot 3 finished 2nd, "GP Points 4" gets rollbackPoints2. getCarPosition has to give
		// the same places it gave at scoring time.
		for (int x = 0; x < cars.Length; x++) {
			if (gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (cars [x]) == 1) {
				PPC.SetInt("GP Points "+(x + 1), rollbackPoints1);
			} else if(gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (cars [x]) == 2){
				PPC.SetInt("GP Points "+(x + 1), rollbackPoints2);
			} else if(gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (cars [x]) == 3){
				PPC.SetInt("GP Points "+(x + 1), rollbackPoints3);
			} else if(gameObject.transform.root.GetComponent<RaceScriptNew> ().getCarPosition (cars [x]) == 4){
				PPC.SetInt("GP Points "+(x + 1), rollbackPoints4);
			}
		}
	}

	/// <summary>
	/// Spawns the final points sound at the car and the audience sound once per race.
	/// </summary>
	void playSounds(){
		if (!checkSound) {
			Instantiate (pointsSoundFinal, transform.position, transform.rotation);
			Instantiate (soundAudience);

			checkSound = true;
		}
	}

	/// <summary>
	/// After the delay, marks the race ended, shows the finish panel, hides the driving buttons and
	/// the in-race bars, and raises testCheck so Update opens the panel for the mode.
	/// </summary>
	IEnumerator WaitABit() {
		yield return new WaitForSeconds(delayedResultScreen);

		endRace = true;

		rankingTimeText.gameObject.SetActive (true);
		finishRace.gameObject.SetActive (true);

		right.gameObject.SetActive (false);
		left.gameObject.SetActive (false);
		skill.gameObject.SetActive (false);
		pause.gameObject.SetActive (false);

		positionBar.gameObject.SetActive (false);
		lapBar.gameObject.SetActive (false);
		competitiveTimeComponent.gameObject.SetActive (false);

		testCheck = true;
	}

	/// <summary>
	/// Last reward worked out by any of the modes; 0 until one of them has run.
	/// </summary>
	public int getRaceCash(){
		return raceCash;
	}

	/// <summary>
	/// playMode 1, 2 and 3 write to the campaign, grand-prix and multiplayer cash texts. The same
	/// value appears twice, so 1500 shows as "$ 1,500 + $ 1,500"; other modes change nothing.
	/// </summary>
	public void setMoneyText(int playMode, int valueText){
		switch (playMode) {
		case 1:
			finishRace.Find ("CashComponent").Find ("CashText").GetComponent<Text> ().text = "$ " +
			string.Format ("{0:N0}", valueText).Replace (".", ",") + " + $ " +
			string.Format ("{0:N0}", valueText).Replace (".", ",");

			break;
		case 2:
			gPResultComponent.Find ("Cash").Find ("Money").GetComponent<Text> ().text = "$ " +
			string.Format ("{0:N0}", valueText).Replace (".", ",") + " + $ " +
			string.Format ("{0:N0}", valueText).Replace (".", ",");

			break;
		case 3:
			multiplayerCash.GetComponent<Text>().text = "$ " + 
			string.Format ("{0:N0}", valueText).Replace (".", ",") + " + $ "  +
			string.Format ("{0:N0}", valueText).Replace (".", ",");

			break;
		}
	}
}
