// The host's Home/SelectArtist and Home/SelectCar prefabs: each controller with its models, effects
// and platforms as children, its canvas and camera beside it, and the inspector lists filled with
// plain values and blank placeholder art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host;

/// <summary>Builders of the performer and car selection screens.</summary>
public static class SelectionScreens
{
	/// <summary>
	/// Item counts for the two showcases; every per-item list that selectArtist and selectCar fill
	/// is built from them, so changing a count resizes the children and all the lists together.
	/// </summary>
	public const int Artists = 10, Cars = 8;

	/// <summary>
	/// Each builder gets a canvas whose parent must already hold the matching controller object,
	/// because the builders call Find on it and use the result without a null check.
	/// </summary>
	public static void register()
	{
		HomePrefabs.screen("SelectArtist", selectArtist, false, "CanvasArtistSelection");
		HomePrefabs.screen("SelectCar", selectCar, false, "CanvasSelectCar");
		HomePrefabs.screen("SelectSkill", selectSkill, false);
		Resources.register("View/AdFailedAlertSkill", () => ResultPanels.alert("AdFailedAlertSkill", "No video is available right now."));
	}

	/// <summary>
	/// The skill shop: [2] cash, [3] the block image over the screen during an ad, [4]/[5] the two
	/// chosen slots, their remove buttons, each skill's picture and price, its buy and ad buttons,
	/// then [33] Back and [34] Continue.
	/// </summary>
	static void selectSkill(Transform canvas)
	{
		SelectSkillControll controller = canvas.parent.Find("ControllSelectSkill").gameObject.AddComponent<SelectSkillControll>();
		// Eight prices, one for each of the Skill1 to Skill8 nodes built below.
		controller.skillValues = new[] { 2000, 4000, 3000, 2500, 2500, 1500, 1000, 3500 };
		Transform component = node("Component", canvas).transform;
		node("Background", component).AddComponent<RawImage>();
		text(component, "Title", "CHOOSE YOUR SKILLS");
		text(component, "CashText").gameObject.AddComponent<PlayShakeScript>();
		node("BlockImage", component).AddComponent<RawImage>();
		foreach (string slot in new[] { "PlayerSkill1", "PlayerSkill2" }) {
			GameObject frame = node(slot, component);
			frame.AddComponent<PlayShakeScript>();
			// A 1x1 texture named "Empty" shows that the slot has no skill yet.
			node("Image", node("Frame", frame.transform).transform).AddComponent<RawImage>().texture = new Texture2D(1, 1) { name = "Empty" };
		}
		trigger(component, "RemoveSkill1");
		trigger(component, "RemoveSkill2");
		for (int i = 1; i <= 8; i++) {
			Transform skill = node("Skill" + i, component).transform;
			// Skill i is 1-based, so Skill1 takes ItemPrefabs.skills[0]; that list needs at least
			// eight names.
			node("Picture", skill).AddComponent<RawImage>().texture = new Texture2D(1, 1) { name = ItemPrefabs.skills[i - 1] };
			text(skill, "Price");
		}
		// The eight "(1)" buttons are made before the eight "(2)" buttons, so the component's
		// children keep creation order: Skill1 to Skill8 are 8 to 15, the "(1)" buttons 16 to 23,
		// the "(2)" buttons 24 to 31, Subtitle 32, then Back 33 and Continue 34. Inserting a node
		// earlier shifts the indices in the summary.
		for (int i = 1; i <= 8; i++)
			trigger(component, "Skill" + i + " (1)");
		for (int i = 1; i <= 8; i++)
			trigger(component, "Skill" + i + " (2)");
		text(component, "Subtitle", "Two skills go with you into the race.");
		trigger(component, "Back");
		trigger(component, "Continue");
	}

	static void selectArtist(Transform canvas)
	{
		Transform screen = canvas.parent;
		SelectArtistControll controller = screen.Find("ControllSelectArtist").gameObject.AddComponent<SelectArtistControll>();
		// Artists get no turntable, so their models have no RotationCar.
		showcase(controller.transform, "Artist", Artists, false);
		node("CameraArtistSelection", screen).AddComponent<Camera>();
		controller.artistsAvailable = Enumerable.Repeat(true, Artists).ToArray();
		// Ids are 1-based, so list index 0 is artist 1. Only artists 1 and 5 map to false; for
		// example, artist 2 maps to true.
		controller.artistBlock = Enumerable.Range(1, Artists).Select(id => id != 1 && id != 5).ToList();
		controller.artistPremium = Enumerable.Repeat(false, Artists).ToList();
		// Rent is a tenth of the price: artist 3 costs 15000 to buy and 1500 to rent.
		controller.artistValues = Enumerable.Range(1, Artists).Select(id => id * 5000).ToList();
		controller.artistRentValues = Enumerable.Range(1, Artists).Select(id => id * 500).ToList();
		controller.artistName = Enumerable.Range(1, Artists).Select(id => "ARTIST " + id).ToList();
		controller.artistTexture = textures("Artist", Artists);
		controller.artistShaders = materials("Artist", Artists);
		controller.BlackLight = Shader.Find("BlackLight");
		// Both sound fields get the same Click transform.
		controller.sidesSound = controller.negativeSound = Resources.Load<GameObject>("Sounds/Click").transform;

		Transform component = node("Component", canvas).transform;
		node("Background", component).AddComponent<RawImage>();
		text(component, "Title", "CHOOSE YOUR ARTIST");
		text(component, "CashText").gameObject.AddComponent<PlayShakeScript>();
		text(component, "ArtistNameText");
		seal(component);
		trigger(component, "Back", "Pressed");
		arrow(component, "Left");
		arrow(component, "Right");
		// The Buy and Rent buttons are wired to the controller's handlers. BuyPremium, made below,
		// is not wired here.
		wire(purchase(component, "Buy", "ArtistValueText"), controller.buyButton);
		wire(purchase(component, "Rent", "ArtistValueText"), controller.rentButton);
		arrow(component, "Select");
		purchase(component, "BuyPremium", "ArtistValueText");
		node("ImageSelect", component).AddComponent<RawImage>();
		// This must come after arrow(component, "Select"), because block looks up Select under
		// component and uses it at once.
		block(component, controller.selectBlock);
		alert(component, controller.closeAlert);
		// The difficulty controls go on the canvas itself, not under Component, and only the
		// artist screen gets them.
		HomePrefabs.difficulty(canvas);
	}

	static void selectCar(Transform canvas)
	{
		Transform screen = canvas.parent;
		SelectCarControll controller = screen.Find("ControllSelectCar").gameObject.AddComponent<SelectCarControll>();
		// The turntable flag gives each car model a RotationCar.
		showcase(controller.transform, "Car", Cars, true);
		node("CameraSelectCar", screen).AddComponent<Camera>();
		controller.carsAvailable = Enumerable.Repeat(true, Cars).ToArray();
		// Only car 1 maps to false.
		controller.carBlock = Enumerable.Range(1, Cars).Select(id => id != 1).ToList();
		// Car 4 costs 40000 to buy and 4000 to rent.
		controller.carValues = Enumerable.Range(1, Cars).Select(id => id * 10000).ToList();
		controller.carRentValues = Enumerable.Range(1, Cars).Select(id => id * 1000).ToList();
		controller.carTexture = textures("Car", Cars);
		controller.carShaders = materials("Car", Cars);
		// The stats rise in a straight line with id. Car 1 has speed 77, acceleration 5, steer 22
		// and mass 940; car 8 has 91, 12, 36 and 1220.
		controller.speed = Enumerable.Range(1, Cars).Select(id => 75f + 2 * id).ToList();
		controller.acceleration = Enumerable.Range(1, Cars).Select(id => 4f + id).ToList();
		controller.steer = Enumerable.Range(1, Cars).Select(id => 20f + 2 * id).ToList();
		controller.mass = Enumerable.Range(1, Cars).Select(id => 900f + 40 * id).ToList();
		controller.BlackLight = Shader.Find("BlackLight");
		controller.sidesSound = controller.negativeSound = controller.selectSound = Resources.Load<GameObject>("Sounds/Click").transform;

		Transform component = node("Component", canvas).transform;
		node("Background", component).AddComponent<RawImage>();
		text(component, "Title", "CHOOSE YOUR CAR");
		text(component, "CashText").gameObject.AddComponent<PlayShakeScript>();
		trigger(component, "Back", "Pressed");
		arrow(component, "Left");
		arrow(component, "Right");
		wire(purchase(component, "Buy", "CarValueText"), controller.buyButton);
		wire(purchase(component, "Rent", "CarValueText"), controller.rentButton);
		seal(component);
		foreach (string stat in new[] { "Speed", "Acceleration", "Steer", "Mass" }) {
			// Each stat gets a child named stat plus "Color", such as SpeedColor. Its Image starts
			// at fillAmount 0, an empty bar, and CarStatsScript sits beside it.
			GameObject bar = node(stat + "Color", node(stat, component).transform);
			bar.AddComponent<Image>().fillAmount = 0;
			bar.AddComponent<CarStatsScript>();
		}
		arrow(component, "Select");
		node("ImageSelect", component).AddComponent<RawImage>();
		// Select was made just above, which block needs for its lookup.
		block(component, controller.seleckBlock);
		alert(component, controller.closeAlert);
	}

	/// <summary>The controller's children: [0] the models, [1] their lights and audience, [2] their platforms, one each per item.</summary>
	static void showcase(Transform controller, string item, int count, bool turntable)
	{
		foreach (string group in new[] { "Models", "LightAndAudience", "Platforms" }) {
			Transform parent = node(group, controller).transform;
			for (int i = 1; i <= count; i++) {
				GameObject go = node(item + i, parent);
				// Item i sits at x = 422.41 + 20i, so item 1 is at 442.41 and item 10 at 622.41.
				// All three groups use the same x, which lines up each item's model, lights and
				// platform.
				go.transform.localPosition = new Vector3(422.41f + 20 * i, 0, 0);
				// Only the Models group spins, and only when the turntable flag is true.
				if (turntable && group == "Models")
					go.AddComponent<RotationCar>();
			}
		}
	}

	static List<Texture> textures(string item, int count)
	{
		// Each item gets a 1x1 texture named after it, such as "Car3", in id order.
		return Enumerable.Range(1, count).Select(id => (Texture)new Texture2D(1, 1) { name = item + id }).ToList();
	}

	static List<Material> materials(string item, int count)
	{
		// Each item gets an empty material named the same way as its texture.
		return Enumerable.Range(1, count).Select(id => new Material { name = item + id }).ToList();
	}

	/// <summary>An arrow or select button: a Button, an EventTrigger and its pressed look.</summary>
	static void arrow(Transform parent, string name)
	{
		// The Button goes on the node that trigger returns, which also carries the "Pressed"
		// child.
		trigger(parent, name, "Pressed").gameObject.AddComponent<Button>();
	}

	/// <summary>A buy or rent button: "Lock" holds the price text and the pressed look; it shakes when refused.</summary>
	static GameObject purchase(Transform parent, string name, string priceText)
	{
		Transform button = trigger(parent, name);
		button.gameObject.AddComponent<PlayShakeScript>();
		Transform lockPanel = node("Lock", button).transform;
		text(lockPanel, priceText);
		// The pressed look starts hidden.
		node("Pressed", lockPanel).SetActive(false);
		return button.gameObject;
	}

	/// <summary>The rental seal: [0] the races left, [1] its ribbon, [2] the owned mark.</summary>
	static void seal(Transform parent)
	{
		Transform seal = node("Seal", parent).transform;
		text(seal, "RacesLeft");
		node("Ribbon", seal);
		node("Owned", seal);
	}

	/// <summary>The block image, drawn over Select: while it is shown, it takes Select's taps.</summary>
	static void block(Transform component, UnityEngine.Events.UnityAction onClick)
	{
		GameObject block = node("ImageBlock", component);
		// The block lies over the existing Select node, so Select must already be a child of
		// component.
		block.AddComponent<RawImage>().liesOver.Add(component.Find("Select").gameObject);
		wire(block, onClick);
	}

	static void alert(Transform parent, UnityEngine.Events.UnityAction close)
	{
		GameObject alert = node("Alert", parent);
		text(alert.transform, "Text", "Rent this for at least 6 races to race the grand prix.");
		wire(alert, close);
		// The alert is built with its text and close handler, then hidden until the controller
		// shows it.
		alert.SetActive(false);
	}
}
