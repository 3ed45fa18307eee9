// The host's Home/Settings, Home/Credits and Home/MyProgress prefabs: each controller beside its
// canvas, with the children, indices and components the controller looks up.
using UnityEngine;
using UnityEngine.UI;
using static Host;

/// <summary>Builders of the settings, credits and progress screens.</summary>
public static class MenuScreens
{
	public static void register()
	{
		// The click sound is registered before the screens, and Settings loads it while it is
		// built, for its CloseButtonScript.
		Resources.register("Sounds/Click", () => {
			GameObject sound = node("ClickSound");
			sound.AddComponent<AudioSource>().clip = new AudioClip { name = "click", length = 0.2f };
			return sound;
		});
		HomePrefabs.screen("Settings", settings, false);
		HomePrefabs.screen("Credits", credits, false);
		HomePrefabs.screen("MyProgress", myProgress, false);
	}

	static void settings(Transform canvas)
	{
		// SettingsScript goes on the controller first so the later lookup that hands it to the
		// slider listeners finds it.
		canvas.parent.Find("ControllSettings").gameObject.AddComponent<SettingsScript>();
		// Every control lives under Components in creation order, which fixes the sibling indices
		// that the check at the end tests.
		Transform item = node("Components", canvas).transform;
		Transform title = trigger(item, "Title");
		title.gameObject.AddComponent<Text>().text = "SETTINGS";
		wire(title.gameObject, title.gameObject.AddComponent<CircleScaleEffectButtonScript>().play);
		trigger(item, "Back", "Highlight");
		trigger(item, "Credits", "Highlight");
		trigger(item, "ControllButton", "Selected");
		trigger(item, "ControllAccelerometer", "Selected");
		// The four graphics levels each carry a Selected marker.
		foreach (string level in new[] { "Low", "Medium", "High", "Ultra" })
			trigger(item, level, "Selected");
		// The Ultra confirmation is built complete and switched off at the end of its block, so
		// the screen starts with it hidden.
		Transform ultraConfirm = node("UltraConfirm", item).transform;
		trigger(ultraConfirm, "Background");
		text(ultraConfirm, "Title", "ULTRA");
		text(ultraConfirm, "Text", "Ultra graphics need a powerful device.");
		node("Icon", ultraConfirm);
		Transform close = trigger(ultraConfirm, "Close", "Pressed");
		close.gameObject.AddComponent<CloseButtonScript>().sound = Resources.Load<GameObject>("Sounds/Click").transform;
		wire(close.gameObject, close.GetComponent<CloseButtonScript>().closeButton);
		ultraConfirm.gameObject.SetActive(false);
		trigger(item, "Offline", "Selected");
		trigger(item, "Radio", "Selected");
		SettingsScript script = canvas.parent.Find("ControllSettings").GetComponent<SettingsScript>();
		// Both slider listeners drop the new value and call the submit method with no argument.
		node("MusicSlider", item).AddComponent<Slider>().onValueChanged.AddListener(value => script.SubmitSliderMusicSetting());
		node("EffectsSlider", item).AddComponent<Slider>().onValueChanged.AddListener(value => script.SubmitSliderEffectSetting());
		foreach (string volume in new[] { "MusicMin", "EffectsMin", "MusicMax", "EffectsMax" })
			trigger(item, volume);
		GameObject loading = node("LoadingCircle", item);
		loading.AddComponent<CircleEffectButtonScript>();
		loading.SetActive(false);
		Transform codeBox = node("CodeBox", item).transform;
		foreach (string label in new[] { "Version", "Result", "DeviceModel", "OperatingSystem", "PushToken", "MemoryLog", "PhotonVersion" })
			text(codeBox, label);
		trigger(codeBox, "SubmitCode");
		node("InputField", codeBox).AddComponent<InputField>();
		// Close is a Button under CodeBox whose click calls disable on the ClickEnableScript added
		// to CodeBox itself.
		wire(button(codeBox, "Close", null), codeBox.gameObject.AddComponent<ClickEnableScript>().disable);
		codeBox.gameObject.SetActive(false);
		Text tip = text(item, "Tip", "Tilt steers the car; buttons put arrows on screen.");
		// TipOpen sits beside the tip and its Close inside it; both call the one
		// OpenCloseTextScript on the tip's object.
		wire(button(item, "TipOpen", null), tip.gameObject.AddComponent<OpenCloseTextScript>().openComponent);
		wire(button(tip.transform, "Close", null), tip.GetComponent<OpenCloseTextScript>().closeComponent);
		// Each label shows its name without "Text", upper-cased: "MusicVolumeText" becomes
		// "MUSICVOLUME".
		foreach (string label in new[] { "ControllText", "GraphicsText", "MusicText", "VolumeText", "MusicVolumeText" })
			text(item, label, label.Replace("Text", "").ToUpper());
		Transform privacyPolicy = trigger(item, "PrivacyPolicy", "Text", "Highlight");
		// Counting Components from 0: Title, Back, Credits, two control choices, four levels,
		// UltraConfirm (9), Offline, Radio, two sliders (12, 13), four volume ends (14 to 17),
		// LoadingCircle (18), CodeBox (19), Tip (20), TipOpen (21), five labels (22 to 26), so
		// PrivacyPolicy lands at 27; adding or removing a child before it makes the build throw.
		if (privacyPolicy.GetSiblingIndex() != 27)
			throw new System.InvalidOperationException("SettingsScript finds the privacy policy button at index 27.");
	}

	static void credits(Transform canvas)
	{
		GameObject controller = canvas.parent.Find("ControllCredits").gameObject;
		CreditsControll creditsControll = controller.AddComponent<CreditsControll>();
		node("Background", canvas).AddComponent<RawImage>();
		Transform component = node("Component", canvas).transform;
		Transform textImage = trigger(component, "CreditsTextImage");
		textImage.gameObject.AddComponent<RawImage>();
		// The credits text reacts to press and release separately: PointerDown calls clickDown and
		// PointerUp calls clickUp.
		textImage.GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers.Add(entry(UnityEngine.EventSystems.EventTriggerType.PointerDown, creditsControll.clickDown));
		textImage.GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers.Add(entry(UnityEngine.EventSystems.EventTriggerType.PointerUp, creditsControll.clickUp));
		foreach (string label in new[] { "Title", "Logo", "Studio", "Artists", "Thanks" })
			text(component, label, label.ToUpper());
		trigger(component, "Back", "Highlight");
	}

	static void myProgress(Transform canvas)
	{
		MyProgressControll progress = canvas.parent.Find("ControllMyProgress").gameObject.AddComponent<MyProgressControll>();
		node("Background", canvas).AddComponent<RawImage>();
		text(canvas, "Title", "MY PROGRESS");
		// Cash is made inline, then found again by name so its Value text joins Icon under it.
		text(node("Cash", canvas).transform, "Icon");
		text(canvas.Find("Cash"), "Value");
		foreach (string label in new[] { "QtdCars", "QtdArtists", "QtdCitiesCompletes", "PlayerName" })
			text(canvas, label);
		Transform victories = node("TotalVictories", canvas).transform;
		foreach (string label in new[] { "Icon", "Title", "Frame", "Value" })
			text(victories, label);
		text(canvas, "TotalPoints");
		node("CarImage", canvas).AddComponent<RawImage>();
		node("ArtistImage", canvas).AddComponent<RawImage>();
		trigger(canvas, "Back", "Pressed");
		foreach (string label in new[] { "CashText", "CarsText", "ArtistsText", "CitiesText", "VictoriesText", "PointsText" })
			text(canvas, label, label.Replace("Text", "").ToUpper());
		// Leaderboards gets the same group as Achievements, but only the Achievements button is
		// wired.
		playGamesGroup(canvas, "Leaderboards");
		Transform achievements = playGamesGroup(canvas, "Achievements");
		// GetChild(0) is the GooglePlay trigger, the first child playGamesGroup creates; its click
		// plays the effect on its own Ball.
		wire(achievements.GetChild(0).gameObject, achievements.Find("GooglePlay/Ball").gameObject.AddComponent<BallScaleEffectButtonScript>().play);
		// The artist objects hang under the screen root, beside the canvas, and start inactive;
		// array slot i holds Artist(i+1).
		Transform artists = node("Artists", canvas.parent).transform;
		progress.artistsObjects = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			progress.artistsObjects[i] = node("Artist" + (i + 1), artists);
			progress.artistsObjects[i].SetActive(false);
		}
		// Eight 1×1 placeholder textures named Car1 to Car8 fill the car image slots.
		progress.CarTextures = new Texture[8];
		for (int i = 0; i < 8; i++)
			progress.CarTextures[i] = new Texture2D(1, 1) { name = "Car" + (i + 1) };
	}

	/// <summary>The Google Play button, the hidden Game Center button and the not-connected alert.</summary>
	static Transform playGamesGroup(Transform canvas, string name)
	{
		// Children are made in the order GooglePlay, GameCenter, Alert, which the GetChild(0)
		// lookup in myProgress relies on.
		Transform group = node(name, canvas).transform;
		node("Ball", trigger(group, "GooglePlay")).AddComponent<RawImage>();
		trigger(group, "GameCenter");
		Transform alert = node("Alert", group).transform;
		trigger(alert, "Background");
		node("Panel", alert);
		text(alert, "Title", name.ToUpper());
		text(alert, "Text");
		trigger(alert, "Close", "Pressed");
		return group;
	}

	static UnityEngine.EventSystems.EventTrigger.Entry entry(UnityEngine.EventSystems.EventTriggerType type, UnityEngine.Events.UnityAction call)
	{
		var e = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = type };
		// The listener drops the event data so a parameterless controller method can serve as the
		// callback.
		e.callback.AddListener(data => call());
		return e;
	}
}
