using UnityEngine;
using UnityEngine.UI;

public class GCManagerScript : MonoBehaviour {

	public GameDataManagerScript.Save save;
    private Transform ConflictAlert;
    private Transform InputTeste;

    void Awake() {

        isReadyToLoad = false;
        alreadySigned = false;

		// The newest instance becomes the shared Instance.
		Instance = this;

        // With no stored save, the game is marked as a first run.
        if (PPC.GetString("SAVE") == string.Empty) {
            PPC.SetInt("First Time", 0);
        }

        // Keeps this manager alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

	#region iCloud
	
	private bool isCloudDataLoaded, isConnectedToGameCenter, isReadyToLoad, alreadySigned;
	private const string iCloudKey = "MMRacing";
	
	private GameDataManagerScript.Save localSaveGlobal, cloudSaveGlobal;
	
    private int times;
	

    /**
     * Singleton
     */
    public static GCManagerScript Instance { 
		get; 
		private set; 
	}
    #endregion
}
