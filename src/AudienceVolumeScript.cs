using UnityEngine;

public class AudienceVolumeScript : MonoBehaviour
{
    private AudioSource audioScr;

    // Start is called before the first frame update
    private void Start()
    {
        audioScr = GetComponent<AudioSource>();
        // Read once at Start; later changes to "Effect volume" don't reach this source.
        audioScr.volume = PPC.GetFloat("Effect volume");
    }
}
