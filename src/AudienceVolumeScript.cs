using UnityEngine;

public class AudienceVolumeScript : MonoBehaviour
{
    private AudioSource audioSource;

    // Start is called before the first frame update
    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Read once at Start; later changes to "Effect volume" don't reach this source.
        audioSource.volume = PPC.GetFloat("Effect volume");
    }
}
