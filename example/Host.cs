// The host: does what Unity does with the game's scenes and prefabs. It builds each scene the code
// loads and each Resources prefab it asks for, with the names, children, components and inspector
// values the scripts look up, and blank placeholders for art and sound.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Registers the scene builders and the Resources prefabs with the engine stand-in.</summary>
public static class Host
{
	/// <summary>Screens that ControllScenes switches on instead of instantiating, in navigate-letter order under Controll.</summary>
	public static readonly string[] controllChildren = {
		"Home", "SelectArtist", "SelectCar", "SelectMusic", "Settings", "SinglePlayerUSA",
		"SinglePlayerChicago", "Multiplayer", "LobbyLan", "Difficult", "GrandPrixDifficult"
	};

	/// <summary>The race scenes, named as RacesConstantsScript knows them.</summary>
	public static readonly string[] raceScenes = {
		RacesConstantsScript.SCENEESSEX, RacesConstantsScript.SCENESOUTHGREEN, RacesConstantsScript.SCENESOUTHGREENREV,
		RacesConstantsScript.SCENEESSEXREV, RacesConstantsScript.SCENENORMAL, RacesConstantsScript.SCENENORMALREV,
		RacesConstantsScript.SCENEBUILDING, RacesConstantsScript.SCENECENTRALPARK, RacesConstantsScript.SCENEBRIDGE,
		RacesConstantsScript.SCENEBUILDINGREV, RacesConstantsScript.SCENEBRIDGEREV, RacesConstantsScript.SCENECENTRALPARKREV,
		RacesConstantsScript.SCENEBRSTATECAPITOLPARK, RacesConstantsScript.SCENEBRTRAIN, RacesConstantsScript.SCENEBRSTADIUM,
		"SceneSouthGreenStreetNewMultiplayer"
	};

	/// <summary>Registers every scene and prefab builder.</summary>
	public static void setup()
	{
		Engine.scenes["SceneHomeNew"] = buildHome;
		Engine.scenes["SceneLoading"] = () => {
			node("Loading").AddComponent<SceneLoader>();
			node("MusicPlayer").AddComponent<MusicPlayer>();
		};
		StartScenes.register();
		ResultPanels.register();
		ItemPrefabs.register();
		TrackScenery.register();
		RaceScenes.register();
		HomePrefabs.register();
	}

	static string freshRoot;

	/// <summary>Starts the game on the home scene and runs its first two frames, by which the first screen has started; fresh empties the engine, the saved values and the services first, as a new install.</summary>
	public static void start(bool fresh = true, string scene = "SceneHomeNew")
	{
		if (fresh) {
			Engine.reset();
			Engine.resetStatics(typeof(ControllScenes).Assembly);
			UnityEngine.Analytics.Analytics.events.Clear();
			UnityEngine.Advertisements.Advertisement.reset();
			GooglePlayGames.PlayGamesPlatform.reset();
			UniAndroidPermission.reset();
			PhotonNetwork.reset();
			OtherClients.opponents = 1;
			UnityEngine.Networking.NetworkServer.active = false;
			if (freshRoot != null && Directory.Exists(freshRoot))
				Directory.Delete(freshRoot, true);
			freshRoot = Path.Combine(Path.GetTempPath(), "game-run-" + Guid.NewGuid().ToString("N"));
			StartScenes.files(freshRoot);
		} else {
			StartScenes.files(Path.Combine(Path.GetTempPath(), "game"));
		}
		RaceMusic.startRadio();
		setup();
		Engine.loadScene(scene);
		Engine.run(2);
	}

	static void buildHome()
	{
		if (GPGManagerScript.Instance == null)
			node("GPGManager").AddComponent<GPGManagerScript>();
		GameObject controll = node("Controll");
		controll.AddComponent<AnalyticsMethodScript>();
		foreach (string name in controllChildren)
			node(name, controll.transform).SetActive(false);
		RaceMenuScreens.grandPrixDifficult(controll.transform.Find("GrandPrixDifficult"));
		StartScenes.selectMusic(controll.transform.Find("SelectMusic"));
		controll.transform.Find("LobbyLan").gameObject.AddComponent<MusicPlayer>();
		// UNet's LAN lobby is not in the game's files: its stand-in keeps the lobby's way back.
		button(controll.transform.Find("LobbyLan"), "Back", () => controll.GetComponent<ControllScenes>().back());
		node("MusicPlayerHome").AddComponent<MusicPlayerHome>();
		controll.AddComponent<ControllScenes>();
		scenery();
	}

	/// <summary>What every scene carries beside its own objects: the music, detail that follows the graphics level, the FPS overlay and the achievement ids.</summary>
	public static void scenery()
	{
		GameObject music = node("Music");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "menu", length = 120f };
		music.AddComponent<SetMusicVolumeScript>();
		QualityHandlerScript quality = node("Scenery").AddComponent<QualityHandlerScript>();
		quality.highOption = node("HighDetail", quality.transform);
		quality.mediumOption = node("MediumDetail", quality.transform);
		GameObject sparkles = node("Sparkles");
		sparkles.AddComponent<ParticleSystemRenderer>();
		MaterialChangerScript materials = sparkles.AddComponent<MaterialChangerScript>();
		materials.highOption = new Material { name = "SparklesHigh" };
		materials.mediumOption = new Material { name = "SparklesMedium" };
		node("FPS").AddComponent<FPS>();
		node("GoogleConstants").AddComponent<GoogleConstantsScript>();
	}

	// ---- building helpers ----

	/// <summary>A new object under parent (or at the root).</summary>
	public static GameObject node(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>A button whose click runs the action, as a prefab's On Click list would.</summary>
	public static GameObject button(Transform parent, string name, Action onClick)
	{
		GameObject go = node(name, parent);
		go.AddComponent<Button>();
		if (onClick != null)
			wire(go, () => onClick());
		return go;
	}

	/// <summary>Adds a persistent On Click call to a method of a component in the same prefab (copied along with it).</summary>
	public static void wire(GameObject go, UnityEngine.Events.UnityAction call)
	{
		(go.GetComponent<Button>() ?? go.AddComponent<Button>()).onClick.AddListener(call);
	}

	/// <summary>An object with an EventTrigger, whose children are the named markers (a highlight or pressed image).</summary>
	public static Transform trigger(Transform parent, string name, params string[] children)
	{
		GameObject go = node(name, parent);
		go.AddComponent<UnityEngine.EventSystems.EventTrigger>();
		foreach (string child in children)
			node(child, go.transform);
		return go.transform;
	}

	/// <summary>A text element.</summary>
	public static Text text(Transform parent, string name, string value = "")
	{
		Text t = node(name, parent).AddComponent<Text>();
		t.text = value;
		return t;
	}

	/// <summary>A finger swiping across the screen to the left or right, over two frames.</summary>
	public static void swipe(bool left)
	{
		Input.touch(TouchPhase.Began, new Vector2(Screen.width / 2, Screen.height / 2));
		Engine.step();
		Input.touch(TouchPhase.Ended, new Vector2(Screen.width / 2 + (left ? -300 : 300), Screen.height / 2));
		Engine.step();
	}

	/// <summary>The menu's screen switcher in the current scene.</summary>
	public static ControllScenes controll()
	{
		return GameObject.Find("Controll").GetComponent<ControllScenes>();
	}
}
