/*
 * Starts the assigned debris particle system and its sound when a collider tagged Monkey enters
 * this trigger, and stops both when it leaves; neither happens while the Graphic preference is 3.
 */
using UnityEngine;

public class DebrisColliderScript : MonoBehaviour {
    public ParticleSystem debris;
    AudioSource debrisSound;

    // Use this for initialization
    void Start () {
        // The AudioSource is taken from the debris object, not this one, so debris must carry one
        // or debrisSound is null when a trigger fires.
        debrisSound = debris.GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(PlayerPrefs.GetInt("Graphic") != 3)
        {
            if (other.tag.Equals("Monkey"))
            {
                debris.Play();
                debrisSound.Play();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (PlayerPrefs.GetInt("Graphic") != 3)
        {
            if (other.tag.Equals("Monkey"))
            {
                debris.Stop();
                debrisSound.Stop();
            }
        }
    }
}
