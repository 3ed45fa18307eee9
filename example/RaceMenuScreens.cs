// The host's screens on the way to a race: the difficulty overlay (Home/Difficult), the grand prix
// city screen (Home/GrandPrixScene), the grand prix speed screen that stands under Controll, and the
// New York track list (Home/SinglePlayerNewYork), each with the children its controller looks up.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host;

/// <summary>Builders of the difficulty, grand prix and track list screens.</summary>
public static class RaceMenuScreens
{
	public static void register()
	{
		// All three screens pass false for the Back button, as each builds its own Back trigger
		// under Component.
		HomePrefabs.screen("Difficult", difficult, false);
		HomePrefabs.screen("GrandPrixScene", grandPrixScene, false);
		HomePrefabs.screen("SinglePlayerNewYork", singlePlayerNewYork, false);
	}

	static void difficult(Transform canvas)
	{
		SceneDifficultControll controller = canvas.parent.Find("ControllDifficult").gameObject.AddComponent<SceneDifficultControll>();
		Transform component = node("Component", canvas).transform;
		trigger(component, "Back", "Pressed");
		trigger(component, "Cancel", "Pressed").gameObject.AddComponent<RawImage>();
		trigger(component, "Select");
		// Each difficulty choice is a RawImage node wired straight to the controller's matching
		// click method.
		wire(option(component, "Easy"), controller.clickEasy);
		wire(option(component, "Medium"), controller.clickMedium);
		wire(option(component, "Hard"), controller.clickHard);
	}

	static GameObject option(Transform parent, string name)
	{
		GameObject go = node(name, parent);
		go.AddComponent<RawImage>();
		return go;
	}

	static void grandPrixScene(Transform canvas)
	{
		SceneGrandPrixSceneControll controller = canvas.parent.Find("ControllGrandPrixScene").gameObject.AddComponent<SceneGrandPrixSceneControll>();
		// Local helper: a 1×1 named texture serves as blank art for the controller's twelve city
		// image fields.
		Texture art(string name) { return new Texture2D(1, 1) { name = name }; }
		controller.chicagoImage1 = art("Chicago1"); controller.chicagoImage2 = art("Chicago2"); controller.chicagoImage3 = art("Chicago3");
		controller.chicagoImage4 = art("Chicago4"); controller.chicagoImage5 = art("Chicago5"); controller.chicagoImage6 = art("Chicago6");
		controller.newYorkImage1 = art("NewYork1"); controller.newYorkImage2 = art("NewYork2"); controller.newYorkImage3 = art("NewYork3");
		controller.newYorkImage4 = art("NewYork4"); controller.newYorkImage5 = art("NewYork5"); controller.newYorkImage6 = art("NewYork6");
		Transform component = node("Component", canvas).transform;
		node("Background", component).AddComponent<RawImage>();
		text(component, "Title", "GRAND PRIX");
		// Card1 calls clickNewYorkCard and Card2 clickChicagoCard; each card holds six labelled
		// images.
		wire(card(component, "Card1"), controller.clickNewYorkCard);
		wire(card(component, "Card2"), controller.clickChicagoCard);
		text(component, "Title2");
		Transform content = node("Content", node("Viewport", node("Scroll View", component).transform).transform).transform;
		// Five city rows, each with three stars whose Lit child starts inactive; only Chicago and
		// NewYork get click handlers below.
		foreach (string city in new[] { "Chicago", "NewYork", "Miami", "Atlanta", "BatonRouge" }) {
			GameObject row = option(content, city);
			Transform stars = node("Stars", row.transform).transform;
			for (int i = 1; i <= 3; i++)
				node("Lit", node("Star" + i, stars).transform).SetActive(false);
		}
		// The rows are found by name under Content, since the loop keeps no reference to them.
		wire(content.Find("Chicago").gameObject, controller.clickChicago);
		wire(content.Find("NewYork").gameObject, controller.clickNewYork);
		trigger(component, "Select");
		text(component, "Hint", "Tap a city twice to race it.");
		trigger(component, "Back", "Pressed");
	}

	static GameObject card(Transform parent, string name)
	{
		GameObject card = node(name, parent);
		// Image1 to Image6, each a RawImage node with a Label child holding a Text named Text.
		for (int i = 1; i <= 6; i++)
			text(node("Label", option(card.transform, "Image" + i).transform).transform, "Text");
		return card;
	}

	/// <summary>The grand prix speed screen, switched on by ControllScenes as its components[10].</summary>
	public static void grandPrixDifficult(Transform screen)
	{
		// Built straight into the inactive GrandPrixDifficult child of Controll, not as a
		// Resources prefab, so its controller sits beside CanvasGrandPrixDifficult.
		node("ControllGrandPrixDifficult", screen).AddComponent<SceneGrandPrixDifficultControll>();
		Transform component = node("Component", node("CanvasGrandPrixDifficult", screen).transform).transform;
		// Each speed trigger carries three RawImage lights, Light0 to Light2.
		foreach (string speed in new[] { "Easy", "Normal", "Hard" }) {
			Transform button = trigger(component, speed);
			for (int i = 0; i < 3; i++)
				option(button, "Light" + i);
		}
		trigger(component, "Select");
		// The speed text sits at ImageScene/Panel/Frame/Speed under Component.
		text(node("Frame", node("Panel", node("ImageScene", component).transform).transform).transform, "Speed");
	}

	static void singlePlayerNewYork(Transform canvas)
	{
		SinglePlayerBatonRougeControll controller = canvas.parent.Find("ControllSinglePlayerNewYork").gameObject.AddComponent<SinglePlayerBatonRougeControll>();
		Transform component = node("Component", canvas).transform;
		trigger(component, "Back", "Pressed");
		trigger(component, "Select");
		Transform content = node("Content", node("Viewport", node("Scroll View", component).transform).transform).transform;
		// Race1 to Race6 map in this order to building, centralPark, bridge, buildingRev,
		// bridgeRev and centralParkRev.
		Action[] tracks = { controller.building, controller.centralPark, controller.bridge, controller.buildingRev, controller.bridgeRev, controller.centralParkRev };
		for (int i = 0; i < 6; i++) {
			GameObject race = option(content, "Race" + (i + 1));
			race.AddComponent<Button>();
			race.AddComponent<EventTrigger>();
			Transform card = node("Card", race.transform).transform;
			foreach (string label in new[] { "RaceName", "Distance", "Laps", "RaceTime" })
				text(card, label);
			// Each card's three stars keep their Lit child inactive at build time.
			for (int s = 1; s <= 3; s++)
				node("Lit", node("Star" + s, card).transform).SetActive(false);
			Transform block = node("Block", race.transform).transform;
			// Copied per iteration because a for loop's i is one variable shared by every lambda:
			// reading tracks[i] at tap time would see 6 and go out of range.
			Action track = tracks[i];
			// The Block overlay lies over a locked track and takes its taps.
			race.GetComponent<EventTrigger>().triggers.Add(tap(() => { if (!block.gameObject.activeSelf) track(); }));
		}
	}

	/// <summary>
	/// A PointerClick entry whose listener ignores the event data and runs the call.
	/// </summary>
	static EventTrigger.Entry tap(Action call)
	{
		var entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
		entry.callback.AddListener(data => call());
		return entry;
	}
}
