// The host's race music: the clip and radio player MMusicRaceScript with its own root "Canvas"
// (player and volume panels, the radio indicator, the track banner), the radio web API stand-in
// it reaches on this machine, and the HUD's file player (MusicPlayerScene with MusicRaceScript).
using System.IO;
using Assets.Scripts.Music;
using UnityEngine;
using UnityEngine.UI;
using static Host;

/// <summary>Builders of the race music players and the radio's songs.</summary>
public static class RaceMusic
{
	/// <summary>The radio server of this run, serving the placeholder songs of the streaming-assets folder.</summary>
	public static RadioApi.RadioServer radio;

	/// <summary>Starts the radio server on this machine over the folder of placeholder songs.</summary>
	public static void startRadio()
	{
		string songs = Path.Combine(Application.streamingAssetsPath, "Radio");
		Directory.CreateDirectory(songs);
		foreach (string song in new[] { "City Lights", "Night Drive", "Sunset Boulevard" })
			if (!File.Exists(Path.Combine(songs, song + ".ogg")))
				File.WriteAllBytes(Path.Combine(songs, song + ".ogg"), new byte[16000 * 30]);
		radio = RadioApi.RadioServer.start(songs);
	}

	/// <summary>The clip and radio player and its canvas, in a race scene.</summary>
	public static void clipAndRadioPlayer()
	{
		Transform canvas = node("Canvas").transform;
		Transform panel = node("PanelDown", node("Panel", canvas).transform).transform;
		Transform player = node("PlayerComponent", panel).transform;
		foreach (string label in new[] { "ArtistName", "MusicName", "MusicTime", "MusicDuration" })
			text(player, label);
		node("MusicProgress", player).AddComponent<Slider>();
		foreach (string choice in new[] { "Play", "Pause", "Next", "Prev" })
			button(player, choice, null);
		Transform volume = node("VolumeComponent", panel).transform;
		node("MusicSlider", volume).AddComponent<Slider>();
		node("EffectsSlider", volume).AddComponent<Slider>();
		foreach (string choice in new[] { "LowMusicVolume", "LowEfferctVolume", "HighMusicVolume", "HighEfferctVolume" })
			button(volume, choice, null);
		text(canvas, "RadioComponent", "RADIO").gameObject.SetActive(false);
		text(canvas, "InfoMusicName").gameObject.AddComponent<InfoMusicNameScript>();

		GameObject music = node("RaceMusic");
		music.AddComponent<AudioSource>().playOnAwake = false;
		music.AddComponent<AudioSource>().playOnAwake = false;
		MMusicRaceScript script = music.AddComponent<MMusicRaceScript>();
		script.musicMilTicket = new[] { clip("Mil Ticket", 20), clip("Block Party", 25), clip("Midnight Run", 30) };
		script.noise = clip("noise", 5);
		script.apiAddress = radio.address;
	}

	static AudioClip clip(string name, float seconds) { return new AudioClip { name = name, length = seconds }; }

	/// <summary>The HUD's file player: its buttons, volume slider and track name, with the player beside its control.</summary>
	public static void filePlayer(Transform canvas)
	{
		GameObject files = node("FilePlayer", canvas);
		files.AddComponent<MusicPlayerScene>();
		MusicRaceScript control = files.AddComponent<MusicRaceScript>();
		Button choice(string name) { return button(files.transform, name, null).GetComponent<Button>(); }
		control.playButton = choice("Play");
		control.pauseButton = choice("Pause");
		control.nextButton = choice("Next");
		control.backButton = choice("Back");
		control.volumeSlider = node("Volume", files.transform).AddComponent<Slider>();
		control.musicName = text(files.transform, "TrackName");
	}
}
