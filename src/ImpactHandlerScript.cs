/*
 * Shows impact particles where this car hits something hard enough, and plays a sound as well for
 * the player's car. Start decides whether this is the player from whether its CarUserControl is
 * enabled. It then caches the particle system from the impact object and, for the player only, its
 * AudioSource, with a flag for each one found. OnCollisionEnter moves the particles to the first
 * contact, sizes them by impact speed and plays them, and plays the sound when soundDelay allows.
 * Update and WaitABit then re-arm soundDelay after a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class ImpactHandlerScript : MonoBehaviour {
    public GameObject impact;
    private ParticleSystem impactPart;
    private AudioSource impactSound;
    private bool isThisThePlayer, verifyPart, verifySound;
    private bool soundDelay = true;
	
	// Use this for initialization
	void Start () {
		// Requires a CarUserControl on this same object; only whether it is enabled at Start
		// counts.
		if(gameObject.GetComponent<CarUserControl>().enabled)
        {
            isThisThePlayer = true;
        } else {
            isThisThePlayer = false;
        }

        if(impact.GetComponent<ParticleSystem>() != null)
        {
            impactPart = impact.GetComponent<ParticleSystem>();
            verifyPart = true;
        } else {
            Debug.Log("Não foi possível encontrar as Particulas de Impacto no " + gameObject.name);
        }

        // Non-player cars never look up the sound, so verifySound stays false and their impacts
        // are silent.
        if(isThisThePlayer)
        {
            if (impact.GetComponent<AudioSource>() != null)
            {
                impactSound = impact.GetComponent<AudioSource>();
                verifySound = true;
            }
            else
            {
                Debug.Log("Não foi posível encontrar o Som de Impacto no " + gameObject.name);
            }
        }
    }

    private void Update()
    {
        // While soundDelay is false, a WaitABit coroutine is started each frame; the first one to
        // finish, about a second after the sound played, sets it back to true.
        if(!soundDelay)
        {
            StartCoroutine(WaitABit());
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (PPC.GetInt("Graphic") != 4)
        {
            // An impact counts only above a relative speed of 35 and against an object not tagged
            // Environment, and nothing happens when the PPC "Graphic" value is 4.
            if (other.relativeVelocity.magnitude > 35 && !other.gameObject.tag.Equals("Environment"))
            {

                if (verifyPart)
                {
                    ContactPoint contact = other.contacts[0];

                    // Turns the particle system so its up axis follows the surface normal at the
                    // contact.
                    Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
                    Vector3 position = contact.point;

                    impactPart.transform.position = position;
                    impactPart.transform.rotation = rotation;

                    ParticleSystem.MainModule mainModule = impactPart.main;

                    // Size by speed: exactly 40 gives 0.2, other speeds under 45 (say 42) give
                    // 0.3, and speeds above 48 (say 50) give 0.5. Speeds from 45 to 48 leave
                    // startSize as the previous impact set it.
                    if (other.relativeVelocity.magnitude == 40)
                    {
                        mainModule.startSize = 0.2f;
                    }
                    else if (other.relativeVelocity.magnitude < 45)
                    {
                        mainModule.startSize = 0.3f;
                    }
                    else if (other.relativeVelocity.magnitude > 48)
                    {
                        mainModule.startSize = 0.5f;
                    }

                    impactPart.Play();
                }
                if (verifySound)
                {
                    // soundDelay limits replays, so a burst of collisions within the cooldown
                    // plays the sound only once.
                    if(soundDelay == true)
                    {
                        impactSound.Play();
                        soundDelay = false;
                    }
                }
            }
        }
    }

    IEnumerator WaitABit()
    {
        yield return new WaitForSeconds(1);
        soundDelay = true;
    }
}
