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
        audio.volume = PPC.GetFloat("Music volume");

        // Restarts the clip whenever it stops.
        if (audio.isPlaying == false)
        {
            audio.Play();
        }
	}
}
