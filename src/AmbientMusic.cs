/*
 * Keeps one music object alive across scene loads. The first instance plays its AudioSource and
 * survives loads, while any later copy destroys itself in Awake. It stops and removes itself on
 * entering SceneLoading or multiplayer_Matchmaking.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AmbientMusic : MonoBehaviour {

    private static AmbientMusic instance = null;

    public static AmbientMusic Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            // Returning here keeps the duplicate from calling DontDestroyOnLoad.
            return;
        }
        else
        {
            instance = this;
            transform.GetComponent<AudioSource>().Play();
        }
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().name == "SceneLoading")
        {
            transform.GetComponent<AudioSource>().Stop();
            // Once destroyed, instance compares equal to null under Unity's rules, so a copy in a
            // later scene can become the new instance.
            DestroyObject(this.gameObject);
        }
        else if (SceneManager.GetActiveScene().name == "multiplayer_Matchmaking")
        {
            transform.GetComponent<AudioSource>().Stop();
            DestroyObject(this.gameObject);
        }

        // The AudioListener is on only while SceneHomeNew is active.
        if (SceneManager.GetActiveScene().name == "SceneHomeNew")
        {
            this.GetComponent<AudioListener>().enabled = true;
        }

        else
        {
            this.GetComponent<AudioListener>().enabled = false;
        }



    }
}
