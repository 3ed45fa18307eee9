/*
 * Holds preset values for a feed post as private fields: recipient, link, title, caption,
 * description, image link and media source.
 */
using UnityEngine;
                     
public class ShareDialog: MonoBehaviour {

    /// <summary>
    /// The recipient and media source start empty, while the other fields start with fixed text.
    /// </summary>
    private string feedTo = string.Empty;
    private string feedLink = "http://game.example/racing/";
    private string feedTitle = "Test Title";
    private string feedCaption = "Test Caption";
    private string feedDescription = "Test Description";
    private string feedImage = "http://game.example/racing/img/big-logo-white.png";
    private string feedMediaSource = string.Empty;

    void Start () {
      
    }

    // Update is called once per frame
    void Update () {
    
    }

    public void share () {
     
    }


}
