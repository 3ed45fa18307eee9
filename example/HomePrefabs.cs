// The host's Home/* prefabs: the menu screens that ControllScenes instantiates under Controll. Each
// screen holds its canvas (and, once its issue lands, its controller beside it); buttons reach
// ControllScenes as the prefab's On Click lists would.
using System;
using UnityEngine;
using static Host;

/// <summary>Builders of the menu screen prefabs, registered under their Resources paths.</summary>
public static class HomePrefabs
{
	public static void register()
	{
		screen("Home", canvas => {
			canvas.parent.Find("ControllHome").gameObject.AddComponent<HomeControll>();
			foreach (string choice in new[] { "SinglePlayer", "Chicago", "USA", "GrandPrix", "Multiplayer", "Settings", "MyProgress", "Music", "Lan", "RouletteButton" })
				button(canvas, choice, null);
			text(canvas, "Cash");
			button(canvas, "Share", null).AddComponent<ShareDialog>();
			button(canvas, "MusicNext", () => musicPlayer().Next(PPC.GetFloat("Music volume")));
			button(canvas, "MusicBack", () => musicPlayer().Back(PPC.GetFloat("Music volume")));
			GameObject card = button(canvas, "Card", null);
			card.AddComponent<RotationCardScript>();
			wire(card, card.AddComponent<CloseCardAnimationScript>().play);
			roulette(canvas);
		}, false);
		SelectionScreens.register();
		MenuScreens.register();
		// The lobby that matches players is not in the game's files: its stand-in starts the online race in a new room, as after a match.
		screen("Multiplayer", canvas => button(canvas, "FindMatch", () => {
			PhotonNetwork.reset();
			UnityEngine.SceneManagement.SceneManager.LoadScene(RaceScenes.OnlineScene);
		}));
		// The game has no controller for these two track lists: their screens keep only a Back.
		foreach (string city in new[] { "SinglePlayerChicago", "SinglePlayerUSA" })
			screen(city, canvas => { });
		RaceMenuScreens.register();
	}

	/// <summary>The cash roulette panel: the wheel with its eight prizes, the spin button, the result box.</summary>
	static void roulette(Transform canvas)
	{
		GameObject panel = node("Roulette", canvas);
		RouletteScript roulette = panel.AddComponent<RouletteScript>();
		roulette.baseValue = 10;
		RaceScenes.inspector(roulette, "valuesMin", new[] { 100, 110, 120, 130, 140, 150, 160, 170 });
		RaceScenes.inspector(roulette, "valuesMax", new[] { 120, 130, 140, 150, 160, 170, 180, 200 });
		trigger(panel.transform, "Background");
		Transform spinner = node("Spinner", panel.transform).transform;
		spinner.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		Transform cashes = node("Cashes", spinner).transform;
		for (int i = 0; i < 8; i++)
			text(cashes, "Cash" + i);
		Transform result = trigger(panel.transform, "ResultBox");
		result.gameObject.AddComponent<Animator>();
		result.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		text(result, "CashText");
		Transform spin = trigger(panel.transform, "CashBonusButton", "Pressed");
		spin.gameObject.AddComponent<Animator>();
		trigger(panel.transform, "Back");
		panel.SetActive(false);
	}

	static MusicPlayerHome musicPlayer() { return GameObject.Find("MusicPlayerHome").GetComponent<MusicPlayerHome>(); }

	/// <summary>The stored difficulty shown as one of five markers and a label.</summary>
	public static void difficulty(Transform canvas)
	{
		Transform level = node("Difficulty", canvas).transform;
		DifficultChoiceScript choice = level.gameObject.AddComponent<DifficultChoiceScript>();
		UnityEngine.UI.RawImage marker(int i) { return node("lvl0" + i, level).AddComponent<UnityEngine.UI.RawImage>(); }
		choice.lvl01 = marker(1); choice.lvl02 = marker(2); choice.lvl03 = marker(3); choice.lvl04 = marker(4); choice.lvl05 = marker(5);
		level.gameObject.AddComponent<DifficultComponentScript>().difficultText = text(level, "DifficultyText");
	}

	/// <summary>
	/// A screen prefab "Home/NAME": the root holds an EventSystem, the controller object
	/// "ControllNAME" and the canvas "CanvasNAME", whose children the build adds; a Back button
	/// unless the controller wires its own.
	/// </summary>
	public static void screen(string name, Action<Transform> build, bool backButton = true, string canvasName = null)
	{
		Resources.register("Home/" + name, () => {
			GameObject root = node(name);
			node("EventSystem", root.transform).AddComponent<UnityEngine.EventSystems.EventSystem>();
			node("Controll" + name, root.transform);
			Transform canvas = node(canvasName ?? "Canvas" + name, root.transform).transform;
			build(canvas);
			if (backButton)
				button(canvas, "Back", () => controll().back());
			return root;
		});
	}
}
