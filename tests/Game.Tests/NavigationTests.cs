/*
 * Checks how the menu screens replace each other under Controll, as a player clicks through them
 * or as the tests call the Controll script directly. It also checks which Game Mode each entry
 * stores and which analytics navigation events are logged. Further tests cover the stored start
 * screen, the local save written about two seconds after start, and the save and achievement steps
 * that reach Play Games once signed in.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;
using static Play;

/// <summary>Moving between the menu screens through ControllScenes, as the host joins it.</summary>
public class NavigationTests
{
	public NavigationTests() { Host.start(); }

	/// <summary>
	/// Keys of the recorded analytics events that start with "Navigation - ", in the order they
	/// were logged.
	/// </summary>
	static string[] navigations() { return Analytics.events.Select(e => e.Key).Where(k => k.StartsWith("Navigation - ")).ToArray(); }

	[Fact]
	public void movesThroughTheMenuScreensAndBack()
	{
		Assert.Equal(new[] { "Home(Clone)" }, screens());
		click("Controll/Home(Clone)/CanvasHome/SinglePlayer");
		// Single Player stores Game Mode 1; Multiplayer stores 3, as the lobby test below shows.
		Assert.Equal(1, PPC.GetInt("Game Mode"));
		click("Controll/SinglePlayerNewYork(Clone)/CanvasSinglePlayerNewYork/Component/Scroll View/Viewport/Content/Race1");
		click("Controll/Difficult(Clone)/CanvasDifficult/Component/Medium");
		Assert.Equal(new[] { "SelectArtist(Clone)" }, screens());
		click("Controll/SelectArtist(Clone)/CanvasArtistSelection/Component/Select");
		Assert.Equal(new[] { "SelectCar(Clone)" }, screens());
		click("Controll/SelectCar(Clone)/CanvasSelectCar/Component/Select");
		Assert.Equal(new[] { "SelectSkill(Clone)" }, screens());
		// Each Back returns one step: skill to car, car to artist, then artist and difficulty lead
		// back to the race list.
		click("Controll/SelectSkill(Clone)/CanvasSelectSkill/Component/Back");
		click("Controll/SelectCar(Clone)/CanvasSelectCar/Component/Back");
		Assert.Equal(new[] { "SelectArtist(Clone)" }, screens());
		click("Controll/SelectArtist(Clone)/CanvasArtistSelection/Component/Back");
		click("Controll/Difficult(Clone)/CanvasDifficult/Component/Back");
		Assert.Equal(new[] { "SinglePlayerNewYork(Clone)" }, screens());
		click("Controll/SinglePlayerNewYork(Clone)/CanvasSinglePlayerNewYork/Component/Back");
		// Runs one more frame after going back to the race list's parent before Home's Settings
		// button is clicked.
		Engine.step();
		click("Controll/Home(Clone)/CanvasHome/Settings");
		Assert.Equal(new[] { "Settings(Clone)" }, screens());
		click("Controll/Settings(Clone)/CanvasSettings/Components/Credits");
		Assert.Equal(new[] { "Credits(Clone)" }, screens());
		// Only forward moves are logged: the return to Home and the Back clicks add no entries, so
		// each screen appears once in the order first reached.
		Assert.Equal(new[] { "Home", "Single Player New York", "Difficult", "Select Artist", "Select Car", "Select Skill", "Settings", "Credits" }
			.Select(s => "Navigation - " + s), navigations());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void skillChosenOutsideMultiplayerLoadsTheRaceThroughTheLoadingScene()
	{
		Host.controll().goSelectSkill();
		Engine.step();
		click("Controll/SelectSkill(Clone)/CanvasSelectSkill/Component/Continue");
		// Continue outside multiplayer goes to SceneLoading at once, and the loading scene moves
		// on one frame later, here to SceneHomeNew.
		Assert.Equal("SceneLoading", Engine.activeScene);
		Engine.step();
		Assert.Equal("SceneHomeNew", Engine.activeScene);
		Engine.step();
		Assert.Equal(new[] { "Home(Clone)" }, screens());
	}

	[Fact]
	public void skillChosenInMultiplayerOpensTheLobby()
	{
		click("Controll/Home(Clone)/CanvasHome/Multiplayer");
		Assert.Equal(3, PPC.GetInt("Game Mode"));
		Host.controll().selectArtist();
		Host.controll().selectCar();
		// In Game Mode 3 the skill choice stays in SceneHomeNew and shows the Multiplayer screen
		// instead of loading a race.
		Host.controll().selectSkill();
		Engine.step();
		Assert.Equal("SceneHomeNew", Engine.activeScene);
		Assert.Equal(new[] { "Multiplayer(Clone)" }, screens());
	}

	[Fact]
	public void backOverTheDifficultyOverlayRebuildsTheScreenUnderIt()
	{
		click("Controll/Home(Clone)/CanvasHome/GrandPrix");
		click("Controll/GrandPrixScene(Clone)/CanvasGrandPrixScene/Component/Scroll View/Viewport/Content/Chicago");
		click("Controll/Difficult(Clone)/CanvasDifficult/Component/Medium");
		click("Controll/SelectArtist(Clone)/CanvasArtistSelection/Component/Back");
		// Opened from a Grand Prix city, the difficulty overlay sits over GrandPrixScene, and Back
		// from the artist screen shows both again.
		Assert.Equal(new[] { "GrandPrixScene(Clone)", "Difficult(Clone)" }, screens());
		Host.controll().goHome();
		Host.controll().goDifficult();
		Engine.step();
		click("Controll/Difficult(Clone)/CanvasDifficult/Component/Medium");
		click("Controll/SelectArtist(Clone)/CanvasArtistSelection/Component/Back");
		// When the difficulty screen is reached from Home through goDifficult, nothing lies under
		// it, so Back leaves it alone on screen.
		Assert.Equal(new[] { "Difficult(Clone)" }, screens());
	}

	[Fact]
	public void backOnTheFirstScreenDoesNothing()
	{
		GameObject home = GameObject.Find("Controll/Home(Clone)");
		Host.controll().back();
		Engine.step();
		// The home object must survive: back with no earlier screen neither destroys it nor
		// changes the list.
		Assert.True(home != null);
		Assert.Equal(new[] { "Home(Clone)" }, screens());
	}

	[Fact]
	public void screensSwitchedOnStandUnderControll()
	{
		click("Controll/Home(Clone)/CanvasHome/Music");
		// Screens that are switched on rather than instantiated keep their plain names, with no
		// "(Clone)".
		Assert.Equal(new[] { "SelectMusic" }, screens());
		Host.controll().goGrandPrixDifficult();
		Host.controll().goSettings();
		Host.controll().back();
		Engine.step();
		// Back from Settings brings back GrandPrixDifficult, the screen switched on just before
		// it, without errors.
		Assert.Contains("GrandPrixDifficult", screens());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void storedHomeScreenOpensOnceThenHomeAgain()
	{
		// A stored HomeScreen of 4 opens Settings on the next home load and is reset to 0, so the
		// load after that shows Home.
		PPC.SetInt("HomeScreen", 4);
		Engine.loadScene("SceneHomeNew");
		Engine.step();
		Assert.Equal(new[] { "Settings(Clone)" }, screens());
		Assert.Equal(0, PPC.GetInt("HomeScreen"));
		Engine.loadScene("SceneHomeNew");
		Engine.step();
		Assert.Equal(new[] { "Home(Clone)" }, screens());
	}

	[Fact]
	public void progressIsSavedTwoSecondsAfterStart()
	{
		PPC.SetInt("Cash", 1500);
		PPC.SetArtist(3, 1);
		Engine.runSeconds(1.9f);
		// At 1.9 seconds nothing is saved yet; by 2.1 seconds the JSON save holds the cash. Artist
		// 3 appears at index 2 of artists.
		Assert.Equal("", PPC.GetString("SAVE"));
		Engine.runSeconds(0.2f);
		GameDataManagerScript.Save save = JsonUtility.FromJson<GameDataManagerScript.Save>(PPC.GetString("SAVE"));
		Assert.Equal(1500, save.cash);
		Assert.Equal(1, save.artists[2]);
		// Without sign-in nothing reaches the Play Games saved games.
		Assert.Empty(PlayGamesPlatform.Instance.savedGames);
	}

	[Fact]
	public void signedInSaveAndAchievementsReachPlayGames()
	{
		PlayGamesPlatform.Instance.acceptSignIn = true;
		PlayGamesPlatform.Instance.Authenticate(null);
		PPC.SetInt("Cash", 700);
		Host.controll().saveProgress();
		GPGManagerScript.Instance.IncrementAchievement("ACHIEVEMENT_ID_2", 6);
		// Once signed in, saveProgress also writes the JSON under "SAVE" to Play Games, and
		// achievement steps are passed through as given.
		Assert.Contains("\"cash\":700", System.Text.Encoding.UTF8.GetString(PlayGamesPlatform.Instance.savedGames["SAVE"]));
		Assert.Equal(6, PlayGamesPlatform.Instance.achievementSteps["ACHIEVEMENT_ID_2"]);
	}
}
