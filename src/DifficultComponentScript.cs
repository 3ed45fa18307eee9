/*
 * Shows the current difficulty on a UI label once, when the object starts, by reading the stored
 * "Difficult" integer through PPC and picking one of five captions.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultComponentScript : MonoBehaviour
{
    public Text difficultText;

    void Start()
    {
        // Only values 1 to 5 change the label; any other stored value leaves the text as it
        // already was.
        switch (PPC.GetInt("Difficult"))
        {
            case 1:
                difficultText.text = "FUH";
                break;
            case 2:
                difficultText.text = "NO BRUH";
                break;
            case 3:
                difficultText.text = "I CAN DO IT";
                break;
            case 4:
                difficultText.text = "DAMN!!!";
                break;
            case 5:
                difficultText.text = "OK, ILUMINATI";
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
