/*
 * When any collider enters its trigger, spawns one of two blood bodies two units above and
 * destroys this object.
 */
using System;
using UnityEngine;
using Random = System.Random;


public class AudienceScript : MonoBehaviour
{
    public Rigidbody blood1;
    public Rigidbody blood2;

    private void OnTriggerEnter(Collider other)
    {
        Random rnd = new Random();
        // Next(100) gives 0 to 99, so blood1 wins 51 in 100.
        int number = rnd.Next(100);

        if (number < 51) Instantiate(blood1, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), transform.rotation);
        else Instantiate(blood2, new Vector3(transform.position.x, transform.position.y + 2, transform.position.z), transform.rotation);

        Destroy(transform.gameObject);
    }
}
