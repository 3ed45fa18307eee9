using UnityEngine;

public class SetMusicVolumeScript : MonoBehaviour {

    AudioSource audio;
    void Start()
    {
        audio = GetComponent<AudioSource>();

        audio.volume = PPC.GetFloat("Music volume");

        // Objects named with "Crash" start at a tenth of the music volume, so 0.8 gives 0.08.
        if (transform.name.Contains("Crash"))
        {
            audio.volume = PPC.GetFloat("Music volume") * 0.1f;
        }
    }

	void Update ()
    {
        // Follows the music volume, at a tenth for the Crash objects as Start set it.
        audio.volume = PPC.GetFloat("Music volume") * (transform.name.Contains("Crash") ? 0.1f : 1f);

        // Restarts the clip whenever it stops.
        if (audio.isPlaying == false)
        {
            audio.Play();
        }
	}
}
