/*
 * Runs the menu by keeping one screen at a time under this object and recording the path taken so
 * back can retrace it. Most screens are prefabs loaded from Resources and instantiated as
 * children. A few are existing children that are switched on by index. Each go method appends a
 * letter to navigateOrder, destroys the current prefab instances, shows its screen and reports the
 * visit to analytics. back drops the last letter and rebuilds the screen named by the new last
 * letter. goCheckView can jump straight to a screen chosen by a saved PPC value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine.UI;

public class ControllScenes : MonoBehaviour {

	/// <summary>
	/// Holds the children in their original order, so the fixed indices used below (3 for music, 8
	/// for the LAN lobby, 10 for Grand Prix difficulty) depend on the hierarchy's order.
	/// </summary>
	Transform[] components;

	/// <summary>
	/// Gets one letter per visited screen, in visit order, for example "abco" for home, artist,
	/// car, skill. back trims it from the end.
	/// </summary>
	string navigateOrder;

	AnalyticsMethodScript analytics;

	float time;

	/// <summary>
	/// The live prefab instances. disableAllComponents destroys them before another screen is
	/// built.
	/// </summary>
	GameObject homeRes;
	GameObject artistRes;
	GameObject carRes;
	GameObject skillRes;
	GameObject settingRes;
	GameObject spUsaRes;
	GameObject spChicagoRes;
	GameObject spNewYorkRes;
	GameObject diffRes;
	GameObject multiRes;
	GameObject gpRes;
	GameObject credsRes;
	GameObject myProgRes;

	/// <summary>
	/// The prefabs that are loaded in LoadResourcesAsynchronouslyAlt and later instantiated.
	/// </summary>
	GameObject homeObj;
	GameObject artistObj;
	GameObject carObj;
	GameObject skillObj;
	GameObject settingObj;
	GameObject spUsaObj;
	GameObject spChicagoObj;
	GameObject spNewYorkObj;
	GameObject diffObj;
	GameObject multiObj;
	GameObject gpObj;
	GameObject credsObj;
	GameObject myProgObj;

	/// <summary>
	/// Holds the letter that back reads from the end of navigateOrder.
	/// </summary>
	string lastView;

	// Use this for initialization
	void OnEnable (){
		// Saves progress two seconds after each enable, not only on the first one.
		StartCoroutine(WaitABit());
	}

	IEnumerator WaitABit(){
		yield return new WaitForSeconds (2);

		saveProgress();
	}

	void Start () {
		// This must be set before LoadResourcesAsynchronouslyAlt, because that method calls
		// goHome, which reports to analytics.
		analytics = transform.GetComponent<AnalyticsMethodScript> ();

		// The screens switched on through components are this object's children, filled before
		// any screen is instantiated beside them.
		components = new Transform[transform.childCount];
		for (int i = 0; i < components.Length; i++)
			components [i] = transform.GetChild (i);

		LoadResourcesAsynchronouslyAlt();

		// This runs after the home screen exists, so a jump from here lands on top of the letter
		// "a".
		goCheckView ();

		time = 0;

	}

	void Update () {
		// Counts up past 60 seconds, then wraps to zero.
		if (time <= 60) {
			time += Time.deltaTime;
		} else {
			time = 0;
		}
	}

	/// <summary>
	/// Reads the saved screen code and opens that screen, then stores 0 so that later loads start
	/// at home. For example, 13 opens credits and navigateOrder becomes "an".
	/// </summary>
	void goCheckView(){
		if (PPC.GetInt ("HomeScreen") != 0) {
			switch (PPC.GetInt ("HomeScreen")) {
			case 0:
				goHome ();
				break;
			case 1:
				goSelectArtist ();
				break;
			case 2:
				goSelectCar ();
				break;
			case 3:
				goSelectMusic ();
				break;
			case 4:
				goSettings ();
				break;
			case 5:
				goSinglePlayerUSA ();
				break;
			case 6:
				goSinglePlayerChicago ();
				break;
			case 7:
				goMultiplayer ();
				break;
			case 8:
				goLobbyLan ();
				break;
			case 9:
				goDifficult ();
				break;
			case 10:
				goGrandPrixDifficult ();
				break;
			case 11:
				goGrandPrixScene ();
				break;
			case 12:
				goSinglePlayerNewYork ();
				break;
			case 13:
				goCredits ();
				break;
			case 14:
				goSelectSkill ();
				break;
			case 15:
				goMyProgress ();
				break;
			}

			PPC.SetInt ("HomeScreen", 0);
		}
	}

	/// <summary>
	/// Destroys only the instantiated screens. Children that were switched on through components
	/// are not switched off here.
	/// </summary>
	public void disableAllComponents(){
		Destroy (homeRes);
		Destroy (artistRes);
		Destroy (carRes);
		Destroy (skillRes);
		Destroy (settingRes);
		Destroy (spUsaRes);
		Destroy (spChicagoRes);
		Destroy (spNewYorkRes);
		Destroy (diffRes);
		Destroy (multiRes);
		Destroy (gpRes);
		Destroy (credsRes);
		Destroy (myProgRes);
	}

	/**
	*navigate order:
	*a - home
	*b - select artist
	*c - select car
	*d - select music
	*e - setting
	*f - singleplayer usa
	*g - singleplayer chicago
	*h - difficult multiplayer
	*i - lobby lan
	*/

	public void goHome(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		// Every navigation forces a collection and unloads unused assets before the new screen is
		// built.
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		// The letter is appended before the screen is built, so back later finds this screen last.
		navigateOrder += "a";
		disableAllComponents ();
		PPC.SetString ("Scene Selection", "SceneHomeNew");

		homeRes = Instantiate (homeObj, gameObject.transform);

		analytics.navigationReport ("Home");
	}

	public void goSelectArtist(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "b";
		disableAllComponents ();

		artistRes = Instantiate (artistObj, gameObject.transform);

		analytics.navigationReport ("Select Artist");
	}

	public void goSelectCar(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "c";
		disableAllComponents ();

		carRes = Instantiate (carObj, gameObject.transform);

		analytics.navigationReport ("Select Car");
	}

	public void goSelectMusic(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "d";
		disableAllComponents ();

		// Music is a child screen chosen by index rather than a prefab, and it sends no analytics
		// report.
		components [3].gameObject.SetActive (true);
	}

	public void goSettings(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "e";
		disableAllComponents ();

		settingRes = Instantiate (settingObj, gameObject.transform);

		analytics.navigationReport ("Settings");
	}

	public void goSinglePlayerUSA(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "f";
		disableAllComponents ();

		spUsaRes = Instantiate (spUsaObj, gameObject.transform);

		analytics.navigationReport ("Single Player");
	}

	public void goSinglePlayerChicago(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "g";
		disableAllComponents ();

		spChicagoRes = Instantiate (spChicagoObj, gameObject.transform);

		analytics.navigationReport ("Single Player Chicago");
	}

	public void goMultiplayer(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		// This adds no letter of its own. goSelectArtist appends "b" and reports "Select Artist",
		// and then "Multiplayer" is reported too.
		PPC.SetInt ("Game Mode", 3);
		goSelectArtist ();

		analytics.navigationReport ("Multiplayer");
	}

	public void goLobbyLan(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "i";
		disableAllComponents ();
		// The LAN lobby is child 8, switched on after a flag is stored for multiplayer.
		PPC.SetInt ("Multiplayer Scene", 1);

		components [8].gameObject.SetActive (true);
	}

	public void goDifficult(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		// Nothing is destroyed here, so the difficulty screen is built over the current one. The
		// "j" case in back relies on that to rebuild both.
		navigateOrder += "j";
		PPC.SetString ("Back Scene", "Difficult");

		diffRes = Instantiate (diffObj, gameObject.transform);

		analytics.navigationReport ("Difficult");
	}

	public void goGrandPrixDifficult(){
		
		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "k";
		// Stores the return target under "Back Scene" before switching on child 10.
		PPC.SetString ("Back Scene", "GrandPrixDifficult");
		disableAllComponents ();
		components [10].gameObject.SetActive (true);
	}

	public void goGrandPrixScene(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "l";
		PPC.SetString ("Back Scene", "GrandPrixScene");
		disableAllComponents ();

		gpRes = Instantiate (gpObj, gameObject.transform);

		analytics.navigationReport ("Grand Prix");
	}

	public void goSinglePlayerNewYork(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "m";
		disableAllComponents ();

		spNewYorkRes = Instantiate (spNewYorkObj, gameObject.transform);

		analytics.navigationReport ("Single Player New York");
	}

	public void goCredits(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "n";
		disableAllComponents ();

		credsRes = Instantiate (credsObj, gameObject.transform);

		analytics.navigationReport ("Credits");
	}

	public void goSelectSkill(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "o";
		disableAllComponents ();

		skillRes = Instantiate (skillObj, gameObject.transform);

		analytics.navigationReport ("Select Skill");
	}

	public void goMyProgress(){

		Debug.Log ("----- UNLOADING UNUSED ASSETS -----");
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();

		navigateOrder += "p";
		disableAllComponents ();

		credsRes = Instantiate (myProgObj, gameObject.transform);

		analytics.navigationReport ("My Progress");
	}

	/// <summary>
	/// These next four helpers clear the screen and forward to the next or previous step of the
	/// artist, car and skill flow.
	/// </summary>
	public void backSelectArtist(){

		disableAllComponents ();
		goDifficult ();
	}

	public void backSelectCar(){

		disableAllComponents ();
		goSelectArtist ();
	}

	public void selectArtist(){

		disableAllComponents ();
		goSelectCar ();
	}

	public void selectCar(){

		disableAllComponents ();
		goSelectSkill ();
	}

	public void selectSkill(){

		// Game mode 3 continues to the multiplayer screen under the letter "h". Other modes leave
		// the menu and load SceneLoading.
		if (PPC.GetInt ("Game Mode") == 3) {
			navigateOrder += "h";
			disableAllComponents ();

			multiRes = Instantiate (multiObj, gameObject.transform);
		} else {
			System.GC.Collect ();
			Resources.UnloadUnusedAssets ();

			SceneManager.LoadScene ("SceneLoading");
		}
	}

	/// <summary>
	/// Rebuilds the previous screen. For example, "abc" becomes "ab" and the artist screen is
	/// instantiated again.
	/// </summary>
	public void back(){

		// With one letter or none, there is nothing earlier to go back to.
		if (navigateOrder.Length - 1 <= 0)
			return;
		
		navigateOrder = navigateOrder.Substring (0, navigateOrder.Length - 1);
		lastView = navigateOrder.Substring (navigateOrder.Length - 1, 1);

		disableAllComponents ();
		switch (lastView) {
		case "a":
			homeRes = Instantiate (homeObj, gameObject.transform);
			break;
		case "b":
			artistRes = Instantiate (artistObj, gameObject.transform);
			break;
		case "c":
			carRes = Instantiate (carObj, gameObject.transform);
			break;
		// For "d" and "i" no prefab is instantiated, and only the current instances are destroyed.
		case "d":
			break;
		case "e":
			settingRes = Instantiate (settingObj, gameObject.transform);
			break;
		case "f":
			spUsaRes = Instantiate (spUsaObj, gameObject.transform);
			break;
		case "g":
			spChicagoRes = Instantiate (spChicagoObj, gameObject.transform);
			break;
		case "h":
			multiRes = Instantiate (multiObj, gameObject.transform);
			break;
		case "i":
			break;
		case "j":
			// For "j", the letter before it names the screen under the difficulty overlay. For
			// example, "afgjo" trims to "afgj" and rebuilds Chicago plus difficulty. Any other
			// letter rebuilds the difficulty screen alone.
			lastView = navigateOrder.Substring (navigateOrder.Length - 2, 1);
			switch (lastView) {
			case "g":
				spChicagoRes = Instantiate (spChicagoObj, gameObject.transform);

				diffRes = Instantiate (diffObj, gameObject.transform);
				break;
			case "m":
				spNewYorkRes = Instantiate (spNewYorkObj, gameObject.transform);

				diffRes = Instantiate (diffObj, gameObject.transform);
				break;
			case "l":
				gpRes = Instantiate (gpObj, gameObject.transform);

				diffRes = Instantiate (diffObj, gameObject.transform);
				break;
			default:
				diffRes = Instantiate (diffObj, gameObject.transform);
				break;
			}

			break;
		case "k":
			// Grand Prix difficulty is shown again by switching child 10 back on.
			components [10].gameObject.SetActive (true);
			break;
		case "l":
			gpRes = Instantiate (gpObj, gameObject.transform);
			break;
		case "m":
			spNewYorkRes = Instantiate (spNewYorkObj, gameObject.transform);
			break;
		case "n":
			credsRes = Instantiate (credsObj, gameObject.transform);
			break;
		case "o":
			// In game mode 3 stepping back from "o" rebuilds home instead of the skill screen.
			if (PPC.GetInt ("Game Mode") == 3) {
				homeRes = Instantiate (homeObj, gameObject.transform);
			} else {
				skillRes = Instantiate (skillObj, gameObject.transform);
			}
			break;
		case "p":
			myProgRes = Instantiate (myProgObj, gameObject.transform);
			break;
		}
	}

	// Use this for initialization
	public void LoadResourcesAsynchronouslyAlt() {
		// Each request's asset is read right after the request is made and kept in its Obj field.
		RuntimeLoadedPrefabARequest = Resources.LoadAsync("Home/Home");
		homeObj = (GameObject)RuntimeLoadedPrefabARequest.asset;

		// Home is shown as soon as its prefab is assigned, before the remaining prefabs are
		// requested.
		goHome ();

		RuntimeLoadedPrefabBRequest = Resources.LoadAsync("Home/SelectArtist");
		artistObj = (GameObject)RuntimeLoadedPrefabBRequest.asset;

		RuntimeLoadedPrefabCRequest = Resources.LoadAsync("Home/SelectCar");
		carObj = (GameObject)RuntimeLoadedPrefabCRequest.asset;

		RuntimeLoadedPrefabDRequest = Resources.LoadAsync("Home/SelectSkill");
		skillObj = (GameObject)RuntimeLoadedPrefabDRequest.asset;

		RuntimeLoadedPrefabERequest = Resources.LoadAsync("Home/Settings");
		settingObj = (GameObject)RuntimeLoadedPrefabERequest.asset;

		RuntimeLoadedPrefabFRequest = Resources.LoadAsync("Home/Credits");
		credsObj = (GameObject)RuntimeLoadedPrefabFRequest.asset;

		RuntimeLoadedPrefabGRequest = Resources.LoadAsync("Home/Multiplayer");
		multiObj = (GameObject)RuntimeLoadedPrefabGRequest.asset;

		RuntimeLoadedPrefabHRequest = Resources.LoadAsync("Home/GrandPrixScene");
		gpObj = (GameObject)RuntimeLoadedPrefabHRequest.asset;

		RuntimeLoadedPrefabJRequest = Resources.LoadAsync("Home/Difficult");
		diffObj = (GameObject)RuntimeLoadedPrefabJRequest.asset;

		RuntimeLoadedPrefabKRequest = Resources.LoadAsync("Home/SinglePlayerNewYork");
		spNewYorkObj = (GameObject)RuntimeLoadedPrefabKRequest.asset;

		RuntimeLoadedPrefabLRequest = Resources.LoadAsync("Home/SinglePlayerChicago");
		spChicagoObj = (GameObject)RuntimeLoadedPrefabLRequest.asset;

		RuntimeLoadedPrefabMRequest = Resources.LoadAsync("Home/SinglePlayerUSA");
		spUsaObj = (GameObject)RuntimeLoadedPrefabMRequest.asset;

		RuntimeLoadedPrefabNRequest = Resources.LoadAsync("Home/MyProgress");
		myProgObj = (GameObject)RuntimeLoadedPrefabNRequest.asset;
	}

	/// <summary>
	/// These properties expose the load requests, and only LoadResourcesAsynchronouslyAlt assigns
	/// them.
	/// </summary>
	public ResourceRequest RuntimeLoadedPrefabARequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabBRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabCRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabDRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabERequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabFRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabGRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabHRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabIRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabJRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabKRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabLRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabMRequest { get; private set; }
	public ResourceRequest RuntimeLoadedPrefabNRequest { get; private set; }

	public void saveProgress(){

		// GPGManagerScript.Instance does the saving, and OnEnable calls this two seconds after
		// enable.
		GPGManagerScript.Instance.SaveData();		
	}
		
}
