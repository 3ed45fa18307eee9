/*
 * Opens the settings, credits and progress screens from the home screen that is open after
 * Host.start(). The tests click widgets by scene path and check the values stored in PPC along
 * with the state of audio, quality and scene objects. openSettings wraps the home button click.
 * marked tests a check mark by reading whether a button's first child is active. Graphics changes
 * wait behind a loading circle, so those tests run two seconds before checking. The last test
 * drives small animation scripts by changing Time.timeScale and then restoring it.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The settings, credits and my progress screens, opened from the home screen.</summary>
public class SettingsTests
{
	/// <summary>
	/// Path prefix of the settings widgets.
	/// </summary>
	const string Settings = "Controll/Settings(Clone)/CanvasSettings/Components/";
	const string Progress = "Controll/MyProgress(Clone)/CanvasMyProgress/";

	public SettingsTests() { Host.start(); }

	static void openSettings() { click("Controll/Home(Clone)/CanvasHome/Settings"); }
	/// <summary>
	/// A choice counts as marked when the first child of its button is active.
	/// </summary>
	static bool marked(string path) { return GameObject.Find(path).transform.GetChild(0).gameObject.activeSelf; }

	[Fact]
	public void settingsChoicesAreSavedAndShown()
	{
		openSettings();
		// Defaults before any click: Controll is 2 and Select music is 2.
		Assert.Equal(2, PPC.GetInt("Controll"));
		Assert.Equal(2, PPC.GetInt("Select music"));
		// ControllButton and Offline set both values to 1, and the mark moves from
		// ControllAccelerometer and Radio onto them.
		click(Settings + "ControllButton");
		click(Settings + "Offline");
		Assert.Equal(1, PPC.GetInt("Controll"));
		Assert.Equal(1, PPC.GetInt("Select music"));
		Assert.True(marked(Settings + "ControllButton") && !marked(Settings + "ControllAccelerometer"));
		Assert.True(marked(Settings + "Offline") && !marked(Settings + "Radio"));
		click(Settings + "MusicMax");
		// Setting the slider value directly stores 0.5 in Effect volume and 0.125, a quarter of
		// it, in EffectVolume.
		GameObject.Find(Settings + "EffectsSlider").GetComponent<Slider>().value = 0.5f;
		Assert.Equal(1f, PPC.GetFloat("Music volume"));
		Assert.Equal(0.5f, PPC.GetFloat("Effect volume"));
		Assert.Equal(0.125f, PPC.GetFloat("EffectVolume"));
		click(Settings + "EffectsMin");
		// EffectsMin puts the slider at 0.01, not 0.
		Assert.Equal(0.01f, GameObject.Find(Settings + "EffectsSlider").GetComponent<Slider>().value);
		AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal(1f, music.volume);
		// A new CrashMusic node that carries SetMusicVolumeScript has its AudioSource volume at
		// 0.1 after two frames, while Music stays at 1.
		GameObject crash = Host.node("CrashMusic");
		crash.AddComponent<AudioSource>();
		crash.AddComponent<SetMusicVolumeScript>();
		Engine.run(2);
		Assert.Equal(0.1f, crash.GetComponent<AudioSource>().volume);
		click(Settings + "Back");
		Assert.Equal(new[] { "Home(Clone)" }, screens());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void eachGraphicsLevelSetsItsQualityAndFrameRate()
	{
		openSettings();
		Assert.Equal(2, PPC.GetInt("Graphic"));
		Assert.True(marked(Settings + "High"));
		// Each tuple holds a button, the stored Graphic value, the quality level, the target frame
		// rate and the master texture limit. The stored value counts down from 4 for Low to 1 for
		// Ultra, while the quality level counts up from 0 to 3.
		foreach (var level in new[] { ("Low", 4, 0, 30, 3), ("Medium", 3, 1, 40, 2), ("High", 2, 2, 50, 1), ("Ultra", 1, 3, 60, 0) }) {
			click(Settings + level.Item1);
			// The loading circle appears right after the click and is gone two seconds later.
			Assert.True(GameObject.Find(Settings + "LoadingCircle") != null);
			Engine.runSeconds(2f);
			Assert.Equal(level.Item2, PPC.GetInt("Graphic"));
			Assert.Equal(level.Item3, QualitySettings.GetQualityLevel());
			Assert.Equal(level.Item4, Application.targetFrameRate);
			Assert.Equal(level.Item5, QualitySettings.masterTextureLimit);
			Assert.True(marked(Settings + level.Item1));
			Assert.Null(GameObject.Find(Settings + "LoadingCircle"));
		}
		// After Ultra is chosen, UltraConfirm stays open.
		Assert.True(GameObject.Find(Settings + "UltraConfirm") != null);
	}

	[Fact]
	public void aSecondGraphicsClickWhileOneIsPendingIsIgnored()
	{
		// The Ultra click arrives while Low is still pending, so only Low is applied (Graphic 4)
		// and no UltraConfirm appears.
		openSettings();
		click(Settings + "Low");
		click(Settings + "Ultra");
		Engine.runSeconds(2f);
		Assert.Equal(4, PPC.GetInt("Graphic"));
		Assert.Null(GameObject.Find(Settings + "UltraConfirm"));
	}

	[Fact]
	public void sceneDetailFollowsTheSavedGraphicsLevel()
	{
		// At Graphic 3 the scene keeps MediumDetail, drops HighDetail and uses the SparklesMedium
		// material.
		PPC.SetInt("Graphic", 3);
		Engine.loadScene("SceneHomeNew");
		Engine.step();
		Assert.Null(GameObject.Find("Scenery/HighDetail"));
		Assert.NotNull(GameObject.Find("Scenery/MediumDetail"));
		Assert.Equal("SparklesMedium", GameObject.Find("Sparkles").GetComponent<ParticleSystemRenderer>().material.name);
		// At Graphic 4 Scenery has no children left and Sparkles is removed.
		PPC.SetInt("Graphic", 4);
		Engine.loadScene("SceneHomeNew");
		Engine.step();
		Assert.Empty(GameObject.Find("Scenery").transform.Cast<Transform>());
		Assert.Null(GameObject.Find("Sparkles"));
	}

	[Fact]
	public void cheatCodesHaveExpired()
	{
		openSettings();
		// Ten clicks on the title open the code box.
		for (int i = 0; i < 10; i++)
			click(Settings + "Title");
		Assert.NotNull(GameObject.Find(Settings + "CodeBox"));
		// The code entered gets "Code expired" and adds no cash.
		GameObject.Find(Settings + "CodeBox/InputField").GetComponent<InputField>().text = "MoneyForever";
		click(Settings + "CodeBox/SubmitCode");
		Assert.Equal("Code expired", text(Settings + "CodeBox/Result"));
		Assert.Equal(0, PPC.GetInt("Cash"));
		click(Settings + "CodeBox/Close");
		Assert.Null(GameObject.Find(Settings + "CodeBox"));
		// A second run of ten title clicks followed by a pointer down on Back must leave no
		// CodeBox to be found.
		for (int i = 0; i < 10; i++)
			click(Settings + "Title");
		Engine.pointer(GameObject.Find(Settings + "Back"), EventTriggerType.PointerDown);
		Assert.Null(GameObject.Find(Settings + "CodeBox"));
	}

	[Fact]
	public void creditsScrollFasterWhilePressedAndATapGoesBack()
	{
		openSettings();
		click(Settings + "Credits");
		Transform image = GameObject.Find("Controll/Credits(Clone)/CanvasCredits/Component/CreditsTextImage").transform;
		// For the first two seconds the credits image stays at x = -1000.
		Engine.runSeconds(2f);
		Assert.Equal(-1000f, image.localPosition.x);
		Engine.runSeconds(1f);
		// slow is the distance moved during the next second, about 50.
		float slow = -1000f - image.localPosition.x;
		Assert.InRange(slow, 45f, 55f);
		Engine.pointer(image.gameObject, EventTriggerType.PointerDown);
		Engine.runSeconds(1f);
		// While the image is pressed, the following second moves it about 200, four times the
		// unpressed rate.
		Assert.InRange(-1000f - image.localPosition.x - slow, 195f, 205f);
		click("Controll/Credits(Clone)/CanvasCredits/Component/Back");
		// Back from the credits returns to settings, not to home.
		Assert.Equal(new[] { "Settings(Clone)" }, screens());
	}

	[Fact]
	public void myProgressOnANewInstallShowsTheFirstPerformerAndCar()
	{
		// With no saved progress, the first performer and Car1 are shown.
		click("Controll/Home(Clone)/CanvasHome/MyProgress");
		Engine.step();
		Assert.NotNull(GameObject.Find("Controll/MyProgress(Clone)/Artists/Artist1"));
		Assert.Equal("Car1", GameObject.Find(Progress + "CarImage").GetComponent<RawImage>().texture.name);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void myProgressShowsTheSavedProgress()
	{
		PPC.SetString("PlayerName", "Ana");
		PPC.SetArtist(3, 1);
		PPC.SetCar(2, 1);
		PPC.SetInt("LEADERWINS", 7);
		PPC.SetInt("LEADERPOINTS", 1200);
		PPC.SetInt("Cash", 1234567);
		// Two stars on all five NewYork steps plus three stars on one Chicago step are expected to
		// show as 1/2 cities complete.
		for (int step = 1; step <= 5; step++)
			PPC.SetStars("NewYork", step, 2);
		PPC.SetStars("Chicago", 1, 3);
		PPC.SetInt("Selected Artist", 3);
		PPC.SetInt("Selected Car", 2);
		click("Controll/Home(Clone)/CanvasHome/MyProgress");
		Engine.step();
		string progress(string path) { return text(Progress + path); }
		Assert.Equal("Ana", progress("PlayerName"));
		Assert.Equal("3/10", progress("QtdArtists"));
		Assert.Equal("2/8", progress("QtdCars"));
		Assert.Equal("7", progress("TotalVictories/Value"));
		Assert.Equal("1200", progress("TotalPoints"));
		// Cash here uses dots as separators, unlike the comma format on the purchase screens.
		Assert.Equal("$1.234.567", progress("Cash/Value"));
		Assert.Equal("1/2", progress("QtdCitiesCompletes"));
		Assert.NotNull(GameObject.Find("Controll/MyProgress(Clone)/Artists/Artist3"));
		Assert.Equal("Car2", GameObject.Find(Progress + "CarImage").GetComponent<RawImage>().texture.name);
		// Only the Google Play achievements button exists; there is no Game Center one.
		Assert.Null(GameObject.Find(Progress + "Achievements/GameCenter"));
		// Before sign-in, the achievements button shows an alert instead of the achievements.
		click(Progress + "Achievements/GooglePlay");
		Assert.Equal("In order to see the achievements, you must connect to Google Play Services.", progress("Achievements/Alert/Text"));
		click(Progress + "Achievements/Alert/Close");
		Assert.Null(GameObject.Find(Progress + "Achievements/Alert"));
		// One second later, a click sets the button's Ball fully opaque.
		Engine.runSeconds(1f);
		click(Progress + "Achievements/GooglePlay");
		Assert.Equal(1f, GameObject.Find(Progress + "Achievements/GooglePlay/Ball").GetComponent<RawImage>().color.a);
		// Once signed in, the leaderboards button shows the leaderboards once and raises no alert.
		PlayGamesPlatform.Instance.acceptSignIn = true;
		PlayGamesPlatform.Instance.Authenticate(null);
		click(Progress + "Leaderboards/GooglePlay");
		Assert.Equal(1, PlayGamesPlatform.Instance.leaderboardsShown);
		Assert.Null(GameObject.Find(Progress + "Leaderboards/Alert"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void smallUiScriptsAnimateWhenCalled()
	{
		// At time scale 1.4, one second of running leaves the home Card turned to 300° about z,
		// checked to two decimals.
		Time.timeScale = 1.4f;
		Engine.runSeconds(1f);
		Assert.Equal(300f, GameObject.Find("Controll/Home(Clone)/CanvasHome/Card").transform.localEulerAngles.z, 2);
		Time.timeScale = 1f;
		// After 200 frames at scale 1, the single GUI label reads 20 ms per frame, which is 50
		// fps.
		Engine.run(200);
		Assert.Equal("20.0 ms (50 fps)", GUI.labels.Single());
		// Clicking the card removes it within 1.1 seconds.
		click("Controll/Home(Clone)/CanvasHome/Card");
		Engine.runSeconds(1.1f);
		Assert.Null(GameObject.Find("Controll/Home(Clone)/CanvasHome/Card"));
		openSettings();
		Transform tip = GameObject.Find(Settings + "Tip").transform;
		// The tip shrinks from scale 1 to 0 on Close and grows back to 1 on TipOpen, each within
		// half a second.
		Assert.Equal(1f, tip.localScale.x);
		click(Settings + "Tip/Close");
		Engine.runSeconds(0.5f);
		Assert.Equal(0f, tip.localScale.x);
		click(Settings + "TipOpen");
		Engine.runSeconds(0.5f);
		Assert.Equal(1f, tip.localScale.x);
		// Close is clicked straight after Ultra, with no time run in between, and removes
		// UltraConfirm. The clicks leave a ClickSound instance behind.
		click(Settings + "Ultra");
		click(Settings + "UltraConfirm/Close");
		Assert.Null(GameObject.Find(Settings + "UltraConfirm"));
		Assert.NotNull(GameObject.Find("ClickSound(Clone)"));
	}
}
