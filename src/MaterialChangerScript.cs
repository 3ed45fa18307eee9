/*
 * Sets this particle system's renderer material once in Start from the PPC "Graphic" value: 1 and
 * 2 use highOption, 3 uses mediumOption, and 4 destroys the whole object. Any other value leaves
 * the material as it was.
 */
using UnityEngine;

public class MaterialChangerScript : MonoBehaviour {
    public Material highOption;
    public Material mediumOption;

	// Use this for initialization
	void Start () {
        switch (PPC.GetInt("Graphic"))
        {
            case 1:
                GetComponent<ParticleSystemRenderer>().material = highOption;
                break;
            case 2:
                GetComponent<ParticleSystemRenderer>().material = highOption;
                break;
            case 3:
                GetComponent<ParticleSystemRenderer>().material = mediumOption;
                break;
            case 4:
                Destroy(gameObject);
                break;

        }
    }
}
