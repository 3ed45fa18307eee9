/*
 * Keeps one of two assigned objects according to the Graphic preference by destroying the other in
 * Start.
 */
using UnityEngine;

public class QualityHandlerScript : MonoBehaviour {
    public GameObject highOption;
    public GameObject mediumOption;
    
	
	// Use this for initialization
	void Start () {
        // Values 1 and 2 both keep highOption and 4 removes both. A missing key reads as 0, which
        // matches no case, so both objects stay.
        switch (PlayerPrefs.GetInt("Graphic"))
        {
            case 1:   //High
                Destroy(mediumOption);
                break;
            case 2:   //Medium
                Destroy(mediumOption);
                break;
            case 3:   //Low
                Destroy(highOption);
                break;
            case 4:   //Very Low
                Destroy(highOption);
                Destroy(mediumOption);
                break;
        }
    }
}
