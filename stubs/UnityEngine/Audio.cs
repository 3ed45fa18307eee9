// Stand-in for Unity's audio: an AudioSource plays an AudioClip, its time advancing with the
// frames up to the clip's length. Nothing is heard.
using System;

namespace UnityEngine
{
	/// <summary>A sound; only its length matters here. A downloaded clip lasts as long as its bytes at 128 kbit/s.</summary>
	public class AudioClip : Object
	{
		internal WWW source;
		float fixedLength = 1f;
		public float length
		{
			get { return source == null ? fixedLength : (source.bytes?.Length ?? 0) / 16000f; }
			set { fixedLength = value; }
		}
		public AudioDataLoadState loadState
		{
			get { return source == null ? AudioDataLoadState.Loaded : !source.isDone ? AudioDataLoadState.Loading : source.error != null ? AudioDataLoadState.Failed : AudioDataLoadState.Loaded; }
		}
		/// <summary>Frees the clip's sample data; a downloaded clip keeps its bytes here.</summary>
		public bool UnloadAudioData() { return true; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays its clip: isPlaying and time follow game time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt, pausedAt = -1;

		void OnEnable()
		{
			if (playOnAwake && clip != null && !playing)
				Play();
		}

		float elapsed { get { return (pausedAt >= 0 ? pausedAt : Time.time) - startedAt; } }
		public bool isPlaying { get { return playing && pausedAt < 0 && clip != null && (loop || elapsed < clip.length); } }
		public float time
		{
			get { return !playing || clip == null ? 0 : loop ? elapsed % clip.length : Math.Min(elapsed, clip.length); }
			set { startedAt = (pausedAt >= 0 ? pausedAt : Time.time) - value; }
		}
		public void Play() { playing = true; pausedAt = -1; startedAt = Time.time; }
		public void Stop() { playing = false; pausedAt = -1; }
		public void Pause() { if (playing && pausedAt < 0) pausedAt = Time.time; }
		public void UnPause() { if (pausedAt >= 0) { startedAt += Time.time - pausedAt; pausedAt = -1; } }
		public void PlayOneShot(AudioClip shot) { }
		public void PlayOneShot(AudioClip shot, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
