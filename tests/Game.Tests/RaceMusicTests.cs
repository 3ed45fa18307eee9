/*
 * Runs races with each music source and checks what the HUD player shows and plays. The Select
 * music pref picks the source: 1 plays the bundled clips, and 2 streams from the radio, falling
 * back to 1 when a token is refused. The Canvas(Clone) file player is separate and starts from
 * LastMusicPlayed. Playback and downloads advance only as the tests run engine time, so the checks
 * follow runSeconds or runUntil.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>Music in the race: the clip and radio player, and the HUD's file player.</summary>
public class RaceMusicTests
{
	const string Player = "Canvas/Panel/PanelDown/PlayerComponent/";
	const string Volume = "Canvas/Panel/PanelDown/VolumeComponent/";

	public RaceMusicTests() { Host.start(); }

	/// <summary>
	/// The first AudioSource on RaceMusic carries the music; the unreachable-radio test reads the
	/// second one for the noise.
	/// </summary>
	static AudioSource music() { return GameObject.Find("RaceMusic").GetComponents<AudioSource>()[0]; }

	[Fact]
	public void theGamesClipsPlayStepPauseAndSetTheVolumes()
	{
		PPC.SetInt("Select music", 1);
		startRace(2, 2);
		Assert.Equal("Mil Ticket", music().clip.name);
		Assert.True(music().isPlaying);
		Assert.Equal(("Mil Ticket", "Mil Ticket"), (text(Player + "MusicName"), text("Canvas/InfoMusicName")));
		Engine.runSeconds(2f);
		// After 2 s the elapsed time reads 00:02 against a 20-second clip.
		Assert.Equal(("00:02", "00:20"), (text(Player + "MusicTime"), text(Player + "MusicDuration")));
		click(Player + "Next");
		Assert.Equal("Block Party", text(Player + "MusicName"));
		click(Player + "Prev");
		Assert.Equal("Mil Ticket", text("Canvas/InfoMusicName"));
		// Pause hides its own button, so Find no longer sees it, and Play becomes the button to
		// press.
		click(Player + "Pause");
		Assert.False(music().isPlaying);
		Assert.Null(GameObject.Find(Player + "Pause"));
		click(Player + "Play");
		Assert.True(music().isPlaying);
		// Among the MusicButton and Play events, only Prev, Pause and Play are logged here, in
		// click order.
		Assert.Equal(new[] { "Prev", "Pause", "Play" }, Analytics.events.Where(e => e.Key == "MusicButton" || e.Key == "Play").Select(e => (string)e.Value["Button"]));
		click(Volume + "HighMusicVolume");
		click(Volume + "LowEfferctVolume");
		Assert.Equal((1f, 0.001f), (PPC.GetFloat("Music volume"), PPC.GetFloat("Effect volume")));
		// Setting the slider directly saves the volume and applies it to the source at once.
		GameObject.Find(Volume + "MusicSlider").GetComponent<Slider>().value = 0.3f;
		Assert.Equal(0.3f, PPC.GetFloat("Music volume"));
		Assert.Equal(0.3f, music().volume);
		// Running past the end of the 20-second clip moves playback to the next clip without a
		// click.
		Engine.runSeconds(20.5f);
		Assert.Equal("Block Party", music().clip.name);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theRadioPlaysItsStreamedSongsAndARefusedTokenFallsBackToTheClips()
	{
		// A song file is written into StreamingAssets/Radio, so two Prev clicks from Night Drive
		// reach Walking Home.
		File.WriteAllBytes(Path.Combine(Application.streamingAssetsPath, "Radio", "Walking Home.ogg"), new byte[16000 * 30]);
		PPC.SetInt("Select music", 2);
		startRace(2, 2);
		runUntil(() => text(Player + "MusicName") == "City Lights");
		runUntil(() => music().isPlaying);
		Assert.Equal(30f, music().clip.length);
		Assert.Null(GameObject.Find("Canvas/RadioComponent"));
		// While the next song loads, the radio component is shown. It hides once playback starts,
		// and the source stays at 2.
		Engine.click(GameObject.Find(Player + "Next"));
		Assert.Equal("Night Drive", text("Canvas/InfoMusicName"));
		Assert.NotNull(GameObject.Find("Canvas/RadioComponent"));
		runUntil(() => music().isPlaying);
		Assert.Null(GameObject.Find("Canvas/RadioComponent"));
		Assert.Equal(2, PPC.GetInt("Select music"));
		click(Player + "Prev");
		click(Player + "Prev");
		Assert.Equal("Walking Home", text("Canvas/InfoMusicName"));

		// With tokens refused, a new race drops Select music back to 1 and plays the bundled
		// clips.
		RaceMusic.radio.refuseTokens = true;
		startRace(2, 2);
		runUntil(() => PPC.GetInt("Select music") == 1);
		Assert.Equal("Mil Ticket", music().clip.name);
		Assert.True(music().isPlaying);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void anUnreachableRadioLeavesTheNoiseOnWithoutAnError()
	{
		System.Action build = Engine.scenes[RacesConstantsScript.SCENEBUILDING];
		// Wraps the scene builder so the music script's apiAddress is replaced after the scene is
		// built, which leaves the radio unreachable.
		Engine.scenes[RacesConstantsScript.SCENEBUILDING] = () => { build(); GameObject.Find("RaceMusic").GetComponent<MMusicRaceScript>().apiAddress = "http://127.0.0.1:9"; };
		PPC.SetInt("Select music", 2);
		startRace(2, 2);
		runUntil(() => shown("Canvas/RadioComponent"));
		Assert.True(GameObject.Find("RaceMusic").GetComponents<AudioSource>()[1].isPlaying);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void theFilePlayerPlaysTheHomeTracksInTurn()
	{
		// LastMusicPlayed 2 makes Play load 3.mp3 and store 3, and the file volume follows the
		// saved music volume of 0.6.
		PPC.SetInt("LastMusicPlayed", 2);
		PPC.SetFloat("Music volume", 0.6f);
		startRace(2, 2);
		AudioSource files = GameObject.Find("Canvas(Clone)/FilePlayer").GetComponent<AudioSource>();
		Engine.runSeconds(1f);
		// Nothing plays until Play is pressed.
		Assert.False(files.isPlaying);
		click("Canvas(Clone)/FilePlayer/Play");
		runUntil(() => files.isPlaying);
		Assert.Equal("3.mp3", files.clip.name);
		Assert.Equal("Lil Cali n Pakistan [Prod. By Quay Global] (Feat. Lil Baby)", text("Canvas(Clone)/FilePlayer/TrackName"));
		Assert.Equal(3, PPC.GetInt("LastMusicPlayed"));
		Assert.Equal(0.6f, files.volume);
		// Next and Back step one file up or down, and each wait lasts until the new clip plays.
		click("Canvas(Clone)/FilePlayer/Next");
		runUntil(() => files.isPlaying && files.clip.name == "4.mp3");
		Assert.Equal("Rolling Stone [Prod. By Aquality]", text("Canvas(Clone)/FilePlayer/TrackName"));
		Assert.True(GameObject.Find("Canvas(Clone)/FilePlayer/Next").GetComponent<Button>().interactable);
		click("Canvas(Clone)/FilePlayer/Back");
		runUntil(() => files.isPlaying && files.clip.name == "3.mp3");
		click("Canvas(Clone)/FilePlayer/Pause");
		Engine.runSeconds(1f);
		Assert.False(files.isPlaying);
		Assert.Empty(Engine.errors);
	}
}
