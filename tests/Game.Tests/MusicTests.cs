/*
 * Checks the menu music as a player meets it. Each test restarts the host, then acts through
 * clicks on hierarchy paths, PPC preferences and frames run by Engine. It asserts which source
 * button is shown, which clip an AudioSource plays and at what volume, and which music object
 * outlives a scene load.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The menu music: the music source screen, the home playlist, random tracks and the ambient music.</summary>
public class MusicTests
{
	/// <summary>
	/// A chosen source shows as its button name plus "Pressed", and its plain button is then not
	/// found; choosing another source brings the plain one back.
	/// </summary>
	const string Music = "Controll/SelectMusic/CanvasSelectMusic/Component/MusicComponent/";

	public MusicTests() { Host.start(); }

	static AudioSource homePlayer() { return GameObject.Find("MusicPlayerHome").GetComponent<AudioSource>(); }

	[Fact]
	public void musicSourceIsShownAndSavedAndBackGoesHome()
	{
		click("Controll/Home(Clone)/CanvasHome/Music");
		click(Music + "Radio");
		// Radio is stored as 2 under "Select music"; JalneraFavorites below is stored as 3.
		Assert.Equal(2, PPC.GetInt("Select music"));
		click("Controll/SelectMusic/CanvasSelectMusic/Component/Back");
		Engine.run(3);
		click("Controll/Home(Clone)/CanvasHome/Music");
		Assert.NotNull(GameObject.Find(Music + "RadioPressed"));
		Assert.Null(GameObject.Find(Music + "Radio"));
		click(Music + "JalneraFavorites");
		Assert.Equal(3, PPC.GetInt("Select music"));
		Assert.NotNull(GameObject.Find(Music + "JalneraFavoritesPressed"));
		Assert.NotNull(GameObject.Find(Music + "Radio"));
		click("Controll/SelectMusic/CanvasSelectMusic/Component/Back");
		Engine.step();
		Assert.Equal(new[] { "Home(Clone)" }, screens());
	}

	[Fact]
	public void homePlaylistResumesAfterTheLastTrackAndSteps()
	{
		Engine.step();
		// With track 4 stored as last played, the home player resumes at 5.mp3 and stores 5. Next
		// then wraps round to 1.mp3 and Back returns to 5.mp3, so the playlist holds five tracks.
		PPC.SetInt("LastMusicPlayed", 4);
		PPC.SetFloat("Music volume", 0.3f);
		Engine.loadScene("SceneHomeNew");
		Engine.run(3);
		Assert.True(homePlayer().isPlaying);
		Assert.Equal("5.mp3", homePlayer().clip.name);
		Assert.Equal(0.3f, homePlayer().volume);
		Assert.Equal(5, PPC.GetInt("LastMusicPlayed"));
		click("Controll/Home(Clone)/CanvasHome/MusicNext");
		Engine.step();
		Assert.Equal("1.mp3", homePlayer().clip.name);
		click("Controll/Home(Clone)/CanvasHome/MusicBack");
		Engine.step();
		Assert.Equal("5.mp3", homePlayer().clip.name);
		// Letting 5.mp3 run out, with a tenth of a second to spare, moves on to 1.mp3 by itself
		// and stores 1.
		Engine.runSeconds(homePlayer().clip.length + 0.1f);
		Assert.Equal("1.mp3", homePlayer().clip.name);
		Assert.Equal(1, PPC.GetInt("LastMusicPlayed"));
	}

	[Fact]
	public void lobbyPlaysRandomTracks()
	{
		Host.controll().goLobbyLan();
		Engine.run(3);
		AudioSource source = GameObject.Find("Controll/LobbyLan").GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		Assert.Contains(source.clip.name, new[] { "1.mp3", "2.mp3", "3.mp3", "4.mp3", "5.mp3" });
	}

	[Fact]
	public void ambientMusicLastsThroughTheMenusAndStopsForTheRace()
	{
		Engine.loadScene("SceneStart");
		Engine.step();
		GameObject ambient = GameObject.Find("AmbientMusic");
		Assert.True(ambient.GetComponent<AudioSource>().isPlaying);
		Engine.loadScene("SceneHomeNew");
		Engine.loadScene("SceneStart");
		Engine.step();
		// Going through the home scene and back to the start scene keeps the same ambient object,
		// and the second start scene adds no second AmbientMusic.
		Assert.Same(ambient, GameObject.Find("AmbientMusic"));
		Assert.Single(Object.FindObjectsOfType<AmbientMusic>());
		Engine.loadScene("SceneHomeNew");
		Engine.step();
		Assert.True(ambient.GetComponent<AudioListener>().enabled);
		Engine.loadScene("SceneLoading");
		Engine.step();
		// Uses == rather than Assert.Null: in Unity a destroyed object compares equal to null
		// through UnityEngine.Object's operator while the C# reference stays set.
		Assert.True(ambient == null);
	}
}
