/*
 * Drives the pre-race menus through the Play helpers, checking screen stacks, saved prefs and
 * highlight alphas. Single-player tests tap SinglePlayer, then a track card, then the difficulty
 * overlay. Grand prix tests tap a city card twice, and open the speed screen directly. Most
 * choices follow a two-tap rule: the first tap saves and highlights, and the second opens the next
 * screen. The last two tests set stars per track and count locked cards, then load race scenes and
 * read their RacesConstantsScript values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The difficulty, grand prix and track list screens on the way to a race, and the race settings by scene.</summary>
public class RaceMenuTests
{
	/// <summary>
	/// Paths below the cloned difficulty overlay, the grand prix screen and the New York track
	/// list's scroll content; each test appends a child name to one of them.
	/// </summary>
	const string Difficult = "Controll/Difficult(Clone)/CanvasDifficult/Component/";
	const string GrandPrix = "Controll/GrandPrixScene(Clone)/CanvasGrandPrixScene/Component/";
	const string Tracks = "Controll/SinglePlayerNewYork(Clone)/CanvasSinglePlayerNewYork/Component/Scroll View/Viewport/Content/";

	/// <summary>
	/// xUnit builds a new instance for each test, so each test begins with its own Host.start()
	/// call.
	/// </summary>
	public RaceMenuTests() { Host.start(); }

	/// <summary>
	/// The tests use a RawImage's alpha as the selection mark: 1 on the chosen option and 0 on the
	/// others.
	/// </summary>
	static float alpha(string path) { return GameObject.Find(path).GetComponent<RawImage>().color.a; }

	[Fact]
	public void difficultyIsChosenWithOneTapAndConfirmedWithTheSecond()
	{
		click("Controll/Home(Clone)/CanvasHome/SinglePlayer");
		click(Tracks + "Race1");
		// The overlay stacks on top of the track list rather than replacing it, and Medium (2) is
		// preselected.
		Assert.Equal(new[] { "SinglePlayerNewYork(Clone)", "Difficult(Clone)" }, screens());
		Assert.Equal(2, PPC.GetInt("Difficult"));
		Assert.Equal(1f, alpha(Difficult + "Medium"));
		click(Difficult + "Cancel");
		Assert.Equal(new[] { "SinglePlayerNewYork(Clone)" }, screens());
		// After Cancel the overlay is reopened; a first tap on Hard only saves 3 and moves the
		// highlight off Medium, and the overlay stays.
		click(Tracks + "Race1");
		click(Difficult + "Hard");
		Assert.Equal(3, PPC.GetInt("Difficult"));
		Assert.Equal(1f, alpha(Difficult + "Hard"));
		Assert.Equal(0f, alpha(Difficult + "Medium"));
		Assert.Contains("Difficult(Clone)", screens());
		// A second tap on the option already chosen confirms it and replaces the whole stack with
		// the artist screen.
		click(Difficult + "Hard");
		Assert.Equal(new[] { "SelectArtist(Clone)" }, screens());
		// One frame lets the artist screen set its difficulty marks: 3 shows lvl03 and hides
		// lvl02.
		Engine.step();
		Assert.True(shown("Controll/SelectArtist(Clone)/CanvasArtistSelection/Difficulty/lvl03"));
		Assert.False(shown("Controll/SelectArtist(Clone)/CanvasArtistSelection/Difficulty/lvl02"));
		Assert.Equal("I CAN DO IT", text("Controll/SelectArtist(Clone)/CanvasArtistSelection/Difficulty/DifficultyText"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void grandPrixStartsFreshPreviewsACityAndConfirmsIt()
	{
		// Leftover grand prix points, car id and coins are seeded so the test can show that
		// entering Grand Prix zeroes them, while the city's star count of 2 survives and lights
		// two stars.
		PPC.SetGPPoints("1", 12);
		PPC.SetCarID("2", 4);
		PPC.SetInt("Coins", 9);
		PPC.SetInt("NewYorkStar", 2);
		click("Controll/Home(Clone)/CanvasHome/GrandPrix");
		Assert.Equal(2, PPC.GetInt("Game Mode"));
		Assert.Equal(0, PPC.GetGPPoints("1"));
		Assert.Equal(0, PPC.GetCarID("2"));
		Assert.Equal(0, PPC.GetInt("Coins"));
		Assert.True(shown(GrandPrix + "Scroll View/Viewport/Content/NewYork/Stars/Star2/Lit"));
		Assert.False(shown(GrandPrix + "Scroll View/Viewport/Content/NewYork/Stars/Star3/Lit"));
		// A first tap on a city only previews it. The title changes, and after a one-second card
		// animation the front card shows the track. The city and first scene are saved, and the
		// stack stays at one screen.
		click(GrandPrix + "Scroll View/Viewport/Content/NewYork");
		Assert.Equal("New York Circuits", text(GrandPrix + "Title2"));
		Engine.runSeconds(1f);
		// The front card is taken as the fourth child (index 3) of Card1's parent.
		Transform front = GameObject.Find(GrandPrix + "Card1").transform.parent.GetChild(3);
		Assert.Equal("Building", front.Find("Image1").GetChild(0).GetChild(0).GetComponent<Text>().text);
		Assert.Equal("NewYork1", front.Find("Image1").GetComponent<RawImage>().texture.name);
		Assert.Equal("NewYork", PPC.GetString("Selected City"));
		Assert.Equal("SceneNYBuilding", PPC.GetString("Scene Selection"));
		Assert.Equal(new[] { "GrandPrixScene(Clone)" }, screens());
		// A second tap on the same city opens the difficulty overlay on top.
		click(GrandPrix + "Scroll View/Viewport/Content/NewYork");
		Assert.Equal(new[] { "GrandPrixScene(Clone)", "Difficult(Clone)" }, screens());
		// Reaching the grand prix through Settings shows that Back returns to the screen that
		// opened it.
		Host.controll().goSettings();
		Host.controll().goGrandPrixScene();
		Engine.step();
		click(GrandPrix + "Back");
		Assert.Equal(new[] { "Settings(Clone)" }, screens());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void grandPrixSpeedIsSavedWithItsLabel()
	{
		// A nonzero victory count lets the test show that opening the speed screen resets it to 0
		// and sets difficulty to 2.
		PPC.SetInt("Number Victories", 4);
		Host.controll().goGrandPrixDifficult();
		Engine.step();
		const string Speed = "Controll/GrandPrixDifficult/CanvasGrandPrixDifficult/Component/";
		Assert.Equal(2, PPC.GetInt("Difficult"));
		Assert.Equal(0, PPC.GetInt("Number Victories"));
		Assert.Equal("Normal speed", text(Speed + "ImageScene/Panel/Frame/Speed"));
		// Hard saves 3, switches the label to high speed and lights Hard's lamp, while Normal's
		// lamp drops to alpha 0.
		click(Speed + "Hard");
		Assert.Equal(3, PPC.GetInt("Difficult"));
		Assert.Equal("High speed", text(Speed + "ImageScene/Panel/Frame/Speed"));
		Assert.Equal(0f, alpha(Speed + "Normal/Light0"));
		Assert.True(alpha(Speed + "Hard/Light0") > 0);
	}

	[Fact]
	public void trackListShowsProgressAndATrackIsChosenWithTwoTaps()
	{
		// The record of 754.5 s renders as 12:34:500: 12 min, 34 s and 500 ms.
		PPC.SetStars("NewYork", 1, 3);
		PPC.SetStars("NewYork", 2, 1);
		PPC.SetRecord("NewYork", 1, 754.5f);
		click("Controll/Home(Clone)/CanvasHome/SinglePlayer");
		Assert.Equal("Central Park", text(Tracks + "Race2/Card/RaceName"));
		Assert.Equal("Distance 1867m", text(Tracks + "Race3/Card/Distance"));
		Assert.Equal("Laps 4", text(Tracks + "Race5/Card/Laps"));
		Assert.True(shown(Tracks + "Race1/Card/Star3/Lit"));
		Assert.Equal("Race Record 12:34:500", text(Tracks + "Race1/Card/RaceTime"));
		Assert.Equal("Race Record 00:00:000", text(Tracks + "Race2/Card/RaceTime"));
		Assert.Equal("Race Record 0:00:000", text(Tracks + "Race4/Card/RaceTime"));
		// With this progress Race5 is still locked, so tapping it leaves the list unchanged.
		click(Tracks + "Race5");
		Assert.Equal(new[] { "SinglePlayerNewYork(Clone)" }, screens());
		// A first tap on an open track saves its scene and highlights it without leaving the list;
		// the second tap opens difficulty.
		click(Tracks + "Race2");
		Assert.Equal("SceneNYCentralPark", PPC.GetString("Scene Selection"));
		Assert.Equal(1f, alpha(Tracks + "Race2"));
		Assert.Equal(0f, alpha(Tracks + "Race3"));
		Assert.Equal(new[] { "SinglePlayerNewYork(Clone)" }, screens());
		click(Tracks + "Race2");
		Assert.Equal(new[] { "SinglePlayerNewYork(Clone)", "Difficult(Clone)" }, screens());
	}

	[Fact]
	public void tracksUnlockAsTheCityStarsAddUp()
	{
		// Each row pairs the stars on the five New York tracks with how many of the six cards lose
		// their Block overlay. The rows show that the star total alone doesn't decide: 1,1,1,1,0
		// (four stars) opens 2 tracks, while 2,1 (three stars) opens 3.
		foreach (var (stars, open) in new[] {
			(new[] { 0, 0, 0, 0, 0 }, 1), (new[] { 1, 0, 0, 0, 0 }, 2), (new[] { 3, 0, 0, 0, 0 }, 2), (new[] { 2, 1, 0, 0, 0 }, 3),
			(new[] { 1, 2, 2, 0, 0 }, 4), (new[] { 1, 1, 1, 1, 0 }, 2), (new[] { 2, 2, 2, 1, 0 }, 5), (new[] { 2, 2, 2, 2, 1 }, 6) }) {
			// The same host carries over between rows, so all five values are rewritten each time.
			// The screen is then reopened and stepped once so the cards read the new stars.
			for (int i = 0; i < 5; i++)
				PPC.SetStars("NewYork", i + 1, stars[i]);
			Host.controll().goSinglePlayerNewYork();
			Engine.step();
			int unlocked = Enumerable.Range(1, 6).Count(i => !shown(Tracks + "Race" + i + "/Block"));
			Assert.True(open == unlocked, string.Join(",", stars) + " opens " + unlocked);
		}
	}

	[Fact]
	public void raceSettingsFollowTheSceneName()
	{
		// Scenes are loaded directly, without the menus. Each expected tuple depends only on which
		// scene is loaded, read from the RacesConstantsScript on the object tagged Race.
		Engine.loadScene(RacesConstantsScript.SCENEESSEX);
		Engine.step();
		RacesConstantsScript essex = GameObject.FindGameObjectWithTag("Race").GetComponent<RacesConstantsScript>();
		Assert.Equal(("Chicago", 1, "79th St Essex", 5, 6, 4), (essex.getCityName(), essex.getStep(), essex.getStepName(), essex.getTotalLaps(), essex.getTotalRaces(), essex.getNarrativeTexts().Length));
		Engine.loadScene(RacesConstantsScript.SCENECENTRALPARK);
		Engine.step();
		RacesConstantsScript park = GameObject.FindGameObjectWithTag("Race").GetComponent<RacesConstantsScript>();
		Assert.Equal(("NewYork", 2, "Central Park", 4, 6), (park.getCityName(), park.getStep(), park.getStepName(), park.getTotalLaps(), park.getTotalRaces()));
		Assert.StartsWith("Great Job", park.getNarrativeTexts()[0]);
	}
}
