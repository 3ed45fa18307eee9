using UnityEngine;
using UnityEngine.UI;

public class GCManagerScript : MonoBehaviour {

	public GameDataManagerScript.Save save;
    private Transform ConflictAlert;
    private Transform InputTeste;

    void Awake() {

        // A scene loaded again brings another manager; the one kept across loads stays the only one.
        if (Instance != null && Instance != this) {
            Destroy(gameObject);
            return;
        }

        isReadyToLoad = false;
        alreadySigned = false;

		// The first instance becomes the shared Instance.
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
