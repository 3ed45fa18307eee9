/*
 * Plays this object's own particle system, cached in Start, each time a collider tagged Coin
 * enters its trigger.
 */
using UnityEngine;

public class CoinParticleScript : MonoBehaviour {
    private ParticleSystem coinGlow;

    // Use this for initialization
    private void Start () {
        coinGlow = GetComponent<ParticleSystem>();
	}

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals("Coin"))
        {
            coinGlow.Play();
        }
    }
}
