using UnityEngine;
using eeGames.Actor;

public class DisableActorScript : MonoBehaviour
{
    public float time;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void disableActor()
    {
        // Stops the Actor at once. The whole object is destroyed after time seconds.
        transform.GetComponent<Actor>().enabled = false;
        Destroy(transform.gameObject, time);
    }

    public void enableActor()
    {
        transform.GetComponent<Actor>().enabled = true;
    }
}
