/*
 * Fires the water effect and sound of the assigned hydrant object once, on the first trigger
 * contact, and schedules this object's removal. Awake looks up both components on hydrant and sets
 * a flag for each one it finds. Trigger entry does nothing unless both were found. The collide
 * flag stops later contacts from replaying the effects or rescheduling the removal.
 */
using UnityEngine;

public class HydrantScript : MonoBehaviour {
    public GameObject hydrant;
    private ParticleSystem hydrantWater;
    private AudioSource hydrantSound;
    private bool collide;
    private bool verifyPart, verifySound;

    private void Awake()
    {
        if (hydrant.GetComponent<ParticleSystem>() != null)
        {
            hydrantWater = hydrant.GetComponent<ParticleSystem>();
            verifyPart = true;
        }
        else
        {
            Debug.Log("HydrantWater null reference.");
        }

        if (hydrant.GetComponent<AudioSource>() != null)
        {
            hydrantSound = hydrant.GetComponent<AudioSource>();
            verifySound = true;
        }
        else
        {
            Debug.Log("HydrantSound null reference.");
        }

        collide = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!collide && verifyPart && verifySound)
        {
            // When the PPC "Graphic" value is 4 the effects are skipped, but the five-second
            // destruction and the collide flag still apply.
            if(PPC.GetInt("Graphic") != 4)
            {
                hydrantWater.Play();
                hydrantSound.Play();
            }
            // Removes the object this script sits on, not hydrant, five seconds after the first
            // contact.
            Destroy(gameObject, 5f);
            collide = true;
        }
    }
}
