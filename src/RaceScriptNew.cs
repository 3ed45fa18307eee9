using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The race manager on the race root, beside RacesConstantsScript and CarsArtistsScript: the cars
/// in a fixed order with the player first, the checkpoints, each car's distance score and the
/// position it gives, the start (after the narrative in game mode 1), the race clock, the coins the
/// player picks up, pause and the camera; after the race, the result buttons: next race, restart,
/// the menus, and the video ads that multiply the cash or restart a grand prix race.
/// </summary>
public class RaceScriptNew : MonoBehaviour {

	/// <summary>
	/// The player car models, as SelectedCarControll names them.
	/// </summary>
	public static readonly string[] playerCarNames = { "Hummer", "RollsRoyce", "Muscle", "Caminhonete", "Impala", "SportCar", "BMW", "Corvette" };

	/// <summary>
	/// The race scenes of each city's grand prix, in step order.
	/// </summary>
	static readonly string[][] cityScenes = {
		new[] { RacesConstantsScript.CHICAGO, RacesConstantsScript.SCENEESSEX, RacesConstantsScript.SCENESOUTHGREEN, RacesConstantsScript.SCENESOUTHGREENREV,
			RacesConstantsScript.SCENEESSEXREV, RacesConstantsScript.SCENENORMAL, RacesConstantsScript.SCENENORMALREV },
		new[] { RacesConstantsScript.NEWYORK, RacesConstantsScript.SCENEBUILDING, RacesConstantsScript.SCENECENTRALPARK, RacesConstantsScript.SCENEBRIDGE,
			RacesConstantsScript.SCENEBUILDINGREV, RacesConstantsScript.SCENEBRIDGEREV, RacesConstantsScript.SCENECENTRALPARKREV }
	};

	/// <summary>
	/// The camera that follows the player from the front; changeCamera switches to it and back.
	/// </summary>
	public FrontCamera frontCamera;

	/// <summary>
	/// How near the player car must come to a coin to pick it up.
	/// </summary>
	public float coinPickupDistance = 3f;

	/// <summary>
	/// The player's distance score, which the rivals compare themselves with.
	/// </summary>
	public float distance { get; set; }

	private Transform[] cars;
	private float[] distances;
	private Checkpoint[] checkpoints;
	private bool startRace;
	private bool narrative;
	private float competitiveTime;
	private int coins;
	private bool countdown;
	private double startTimestamp;
	private Text clockText;
	private Text placeText;
	private int[] finishPlaces;

	void Awake () {
		// In game mode 1 the narrative is read first; setNarrative(false) then starts the race.
		narrative = PPC.GetInt ("Game Mode") == 1;
		// Online, the players' networked cars join the race beside the player's car holder, and
		// the race is theirs alone: the rivals stay out. A new race starts with no one finished.
		if (PPC.GetInt ("Game Mode") == 3) {
			CompetitionRank.RankList.Clear ();
			CarsArtistsScript carsArtists = GetComponent<CarsArtistsScript> ();
			foreach (NetworkCar networkCar in FindObjectsOfType<NetworkCar> ()) {
				networkCar.transform.SetParent (carsArtists.playerCars, true);
			}
			foreach (Transform rival in new[] { carsArtists.carAI1, carsArtists.carAI2, carsArtists.carAI3 }) {
				rival.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Outside game modes 1 and 3 the race starts one frame in, once every car has run its Start.
	/// </summary>
	IEnumerator Start () {
		yield return null;
		if (!narrative && PPC.GetInt ("Game Mode") != 3) {
			setStartRace (true);
		}
	}

	void Update () {
		if (!startRace && countdown && PhotonNetwork.time >= startTimestamp) {
			countdown = false;
			setStartRace (true);
		}
		if (!startRace) {
			return;
		}
		Transform player = getCars () [0];
		if (!player.GetComponent<CarRace> ().getRaceState ()) {
			competitiveTime += Time.deltaTime;
			showClockAndPlace (player);
		} else if (finishPlaces == null) {
			// The places of the race are those at the player's finish: the rivals racing on no longer change them.
			finishPlaces = getCars ().Select (getCarPosition).ToArray ();
		}
		foreach (GameObject coin in GameObject.FindGameObjectsWithTag ("Coin")) {
			if ((coin.transform.position - player.position).magnitude <= coinPickupDistance) {
				coin.SetActive (false);
				coins++;
			}
		}
	}

	/// <summary>
	/// The race clock, as the result screen writes it (mm:ss:mmm), and the player's place on the HUD.
	/// </summary>
	private void showClockAndPlace(Transform player){
		if (clockText == null) {
			GameObject canvas = GameObject.Find ("Canvas(Clone)");
			if (canvas == null) {
				return;
			}
			clockText = canvas.transform.Find ("CompetitiveTime").GetComponent<Text> ();
			placeText = canvas.transform.Find ("PositionBar").GetComponent<Text> ();
		}
		int millis = (int)(competitiveTime * 1000);
		clockText.text = string.Format ("{0:00}:{1:00}:{2:000}", millis / 60000, millis / 1000 % 60, millis % 1000);
		placeText.text = getCarPosition (player) + "/" + getCars ().Length;
	}

	public static bool isPlayerCar(string name){
		return playerCarNames.Contains (name);
	}

	public bool isPlayerCar(Transform car){
		return isPlayerCar (car.name);
	}

	/// <summary>
	/// The player's car first, then the rivals, in the same order for the whole race.
	/// </summary>
	public Transform[] getCars(){
		if (cars == null) {
			if (PPC.GetInt ("Game Mode") == 3) {
				// Online, every player's car: this player's first, then by owner. This player's
				// car shows the chosen performer.
				cars = FindObjectsOfType<NetworkCar> ().OrderBy (n => n.photonView.isMine ? 0 : 1).ThenBy (n => n.photonView.ownerId)
					.Select (n => n.GetComponentInChildren<CarRace> (true).transform).ToArray ();
				cars [0].Find ("PlayerArtists").GetComponent<MSelectedArtistControll> ().addSelectedArtist (PPC.GetInt ("Selected Artist"));
			} else {
				cars = GetComponent<CarsArtistsScript> ().getAllCars ();
			}
			distances = new float[cars.Length];
		}
		return cars;
	}

	public Transform getPlayerArtist(){
		if (PPC.GetInt ("Game Mode") == 3) {
			return getCars () [0].Find ("PlayerArtists").GetComponent<MSelectedArtistControll> ().getSelectedArtistTransform (PPC.GetInt ("Selected Artist"));
		}
		return GetComponent<CarsArtistsScript> ().getPlayerArtist ();
	}

	/// <summary>
	/// Online, the race starts for everyone at the same moment of the room's clock.
	/// </summary>
	public void StartCountdown(double startTimestamp){
		this.startTimestamp = startTimestamp;
		countdown = true;
	}

	public Transform getAIArtist(Transform car){
		return GetComponent<CarsArtistsScript> ().getAIArtist (car);
	}

	/// <summary>
	/// The track's checkpoints, ordered by their numeric tags.
	/// </summary>
	private Checkpoint[] getCheckpoints(){
		if (checkpoints == null) {
			checkpoints = GameObject.Find ("Cenario").GetComponentsInChildren<Checkpoint> ().OrderBy (c => int.Parse (c.tag)).ToArray ();
		}
		return checkpoints;
	}

	/// <summary>
	/// The checkpoint just before the start and finish line, where the cars start and where a car
	/// that has crossed no checkpoint yet is put back.
	/// </summary>
	public Transform getLastWaypoint(){
		return getCheckpoints ().First (c => c.next != null && c.next.isStartFinish).transform;
	}

	public int getWaypointCount(){
		return getCheckpoints ().Length;
	}

	public Transform getUICircuit(){
		return GameObject.Find ("Cenario").transform.Find ("Essentials").Find ("UICircuit");
	}

	public void setDistanceRace(float distance, int carIndex){
		getCars ();
		distances [carIndex] = distance;
	}

	/// <summary>
	/// 1 for the car with the largest distance score; equal scores keep the cars' order. From the
	/// player's finish on, the places at that moment.
	/// </summary>
	public int getCarPosition(Transform car){
		int index = Array.IndexOf (getCars (), car);
		if (index < 0) {
			return cars.Length;
		}
		if (finishPlaces != null) {
			return finishPlaces [index];
		}
		int position = 1;
		for (int i = 0; i < cars.Length; i++) {
			if (distances [i] > distances [index] || (distances [i] == distances [index] && i < index)) {
				position++;
			}
		}
		return position;
	}

	/// <summary>
	/// The car a single missile fired from this car chases: the one just ahead of it, or none for
	/// the leader.
	/// </summary>
	public Transform getCarTarget(Transform car){
		int position = getCarPosition (car);
		return getCars ().FirstOrDefault (c => getCarPosition (c) == position - 1);
	}

	public bool getStartRace(){
		return startRace;
	}

	/// <summary>
	/// Starts or stops the race for every car.
	/// </summary>
	public void setStartRace(bool startRace){
		this.startRace = startRace;
		if (startRace && PPC.GetInt ("Game Mode") == 2) {
			storeGrandPrixArtists ();
		}
		foreach (Transform car in getCars ()) {
			car.GetComponent<CarRace> ().setStartRace (startRace);
			// Online, each car then sets up the record of its finishing place.
			car.GetComponent<CarRace> ().SetUpPosition ();
		}
	}

	/// <summary>
	/// A grand prix keeps each car's performer under its index in getCars ("Artist ID N", by
	/// which the standings name the cars): a race stores those whose keys are still 0, the
	/// player's selected performer and each rival's own.
	/// </summary>
	private void storeGrandPrixArtists(){
		Transform[] cars = getCars ();
		for (int i = 0; i < cars.Length; i++) {
			if (PPC.GetArtistID ((i + 1).ToString ()) == 0) {
				PPC.SetArtistID ((i + 1).ToString (), i == 0 ? PPC.GetInt ("Selected Artist") : GetComponent<CarsArtistsScript> ().getAIArtistId (cars [i]));
			}
		}
	}

	/// <summary>
	/// Called with false once the player has read the narrative: the race starts.
	/// </summary>
	public void setNarrative(bool narrative){
		this.narrative = narrative;
		if (!narrative && !startRace) {
			setStartRace (true);
		}
	}

	/// <summary>
	/// Seconds since the start, until the player's race ends.
	/// </summary>
	public float getCompetitiveTime(){
		return competitiveTime;
	}

	public int getCoins(){
		return coins;
	}

	public int getStartCarsCount(){
		return getCars ().Length;
	}

	public string getCity(){
		return GetComponent<RacesConstantsScript> ().getCityName ();
	}

	public int getStep(){
		return GetComponent<RacesConstantsScript> ().getStep ();
	}

	public string getStepName(){
		return GetComponent<RacesConstantsScript> ().getStepName ();
	}

	/// <summary>
	/// Stops game time, or lets it run again.
	/// </summary>
	public void pauseResume(){
		Time.timeScale = Time.timeScale == 0 ? 1 : 0;
		AudioListener.pause = Time.timeScale == 0;
	}

	/// <summary>
	/// Switches between the camera riding on the player's car and the front camera.
	/// </summary>
	public void changeCamera(){
		Transform carCamera = getCars () [0].Find ("Camera");
		bool front = !frontCamera.gameObject.activeSelf;
		frontCamera.setTarget (getCars () [0]);
		frontCamera.gameObject.SetActive (front);
		if (carCamera != null) {
			carCamera.gameObject.SetActive (!front);
		}
	}

	/// <summary>
	/// The next step's race of the city; after the last one, the menus.
	/// </summary>
	public void nextRace(){
		string[] scenes = cityScenes.FirstOrDefault (c => c [0] == getCity ());
		if (scenes != null && getStep () + 1 < scenes.Length) {
			loadRace (scenes [getStep () + 1]);
		} else if (PPC.GetInt ("Game Mode") == 2) {
			home ();
		} else {
			mapCity ();
		}
	}

	/// <summary>
	/// The same race again, from the start.
	/// </summary>
	public void restartRace(){
		loadRace (SceneManager.GetActiveScene ().name);
	}

	private void loadRace(string scene){
		Time.timeScale = 1;
		PPC.SetString ("Scene Selection", scene);
		SceneManager.LoadScene ("SceneLoading");
	}

	/// <summary>
	/// Restarts a grand prix race after a rewarded video ad.
	/// </summary>
	public void retryRace(){
		new UnityAdsScript ().ShowRestartVideoAd (this);
	}

	public void nextRaceAd(){
		new UnityAdsScript ().ShowGPNextVideoAd (this);
	}

	public void homeAd(){
		new UnityAdsScript ().ShowHomeSkippableVideoAd (this);
	}

	public void home(){
		goMenu (0);
	}

	/// <summary>
	/// Back to the city's track list, or to the grand prix cities.
	/// </summary>
	public void mapCity(){
		if (PPC.GetInt ("Game Mode") == 2) {
			goMenu (11);
		} else if (getCity () == RacesConstantsScript.CHICAGO) {
			goMenu (6);
		} else {
			goMenu (12);
		}
	}

	/// <summary>
	/// Opens the home scene on the menu screen ControllScenes knows by this number.
	/// </summary>
	private void goMenu(int homeScreen){
		Time.timeScale = 1;
		PPC.SetInt ("HomeScreen", homeScreen);
		SceneManager.LoadScene ("SceneHomeNew");
	}

	public void adBoxOpenSingle(){
		new UnityAdsScript ().ShowMultiplyVideoAd (this);
	}

	public void adBoxOpenMulti(){
		new UnityAdsScript ().ShowMultiplyVideoAd (this);
	}

	public void adBoxOpenGP(){
		new UnityAdsScript ().ShowMultiplyVideoAd (this);
	}

	/// <summary>
	/// The reward of the multiply ad: the race's cash is paid a second time, shown as "$ X + $ X",
	/// and the multiply buttons go away.
	/// </summary>
	public void multiplyMoney(){
		CarPointsScriptNew points = getCars () [0].GetComponent<CarPointsScriptNew> ();
		PPC.SetInt ("Cash", PPC.GetInt ("Cash") + points.getRaceCash ());
		points.setMoneyText (PPC.GetInt ("Game Mode"), points.getRaceCash ());
		points.multiplyDeactivate ();
	}

	/// <summary>
	/// No video ad could be shown: the alert says so. Code 1 is the multiply ad, 2 the restart ad.
	/// </summary>
	public void adFailed(int code){
		GameObject alert = (GameObject)Instantiate (Resources.Load ("View/AdFailedAlert"), canvas ());
		alert.transform.Find ("Text").GetComponent<Text> ().text = code == 1 ? "No video to double your cash right now." : "No video to restart the race right now.";
	}

	public void MultiplyMoneyDown(){
		pressed ("FinishRace/CashComponent/MultiplyMoney", true);
	}

	public void MultiplyMoneyUp(){
		pressed ("FinishRace/CashComponent/MultiplyMoney", false);
	}

	public void MultiplyMoneyMPDown(){
		pressed ("FinishRaceMultiplayer/RaceMultiplayerComponent/MultiplyMoney", true);
	}

	public void MultiplyMoneyMPUp(){
		pressed ("FinishRaceMultiplayer/RaceMultiplayerComponent/MultiplyMoney", false);
	}

	public void MultiplyMoneyGPDown(){
		pressed ("FinishRaceGP/EndResults/MultiplyMoney", true);
	}

	public void MultiplyMoneyGPUp(){
		pressed ("FinishRaceGP/EndResults/MultiplyMoney", false);
	}

	/// <summary>
	/// Child 0 of a button is its pressed look.
	/// </summary>
	private void pressed(string button, bool down){
		canvas ().Find (button).GetChild (0).gameObject.SetActive (down);
	}

	private Transform canvas(){
		return GameObject.Find ("Canvas(Clone)").transform;
	}
}
