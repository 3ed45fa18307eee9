using UnityEngine;

public class DogScript : MonoBehaviour
{

    public Transform sound;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        
        // Spawns a new sound object here on every trigger entry.
        Instantiate(sound, transform.position, transform.rotation);
        

    }
}
