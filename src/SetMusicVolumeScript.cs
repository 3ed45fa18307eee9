using UnityEngine;

public class SetMusicVolumeScript : MonoBehaviour {

    AudioSource audio;
    // The share of the music volume this object plays at.
    float share = 1f;
    void Start()
    {
        audio = GetComponent<AudioSource>();

        audio.volume = PPC.GetFloat("Music volume");

        // Objects named with "Crash" start at a tenth of the music volume, so 0.8 gives 0.08.
        if (transform.name.Contains("Crash"))
        {
            share = 0.1f;
            audio.volume = PPC.GetFloat("Music volume") * share;
        }
    }

	void Update ()
    {
        // Follows the music volume, at the share Start set.
        audio.volume = PPC.GetFloat("Music volume") * share;

        // Restarts the clip whenever it stops.
        if (audio.isPlaying == false)
        {
            audio.Play();
        }
	}
}
