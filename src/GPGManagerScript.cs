using System.Text;
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// The Google Play Games manager: saves progress to the cloud, and hands achievements, scores and
/// the Play Games screens on to the service while the player is signed in.
/// </summary>
public class GPGManagerScript : MonoBehaviour {

	void Awake() {

		// The newest instance becomes the shared Instance.
		Instance = this;

		PlayGamesPlatform.Activate ();

		// Keeps this manager alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}

	/// <summary>
	/// Singleton
	/// </summary>
	public static GPGManagerScript Instance {
		get;
		private set;
	}

	/// <summary>
	/// Signs the player in to Google Play Games; the callback gets whether it succeeded.
	/// </summary>
	public void signIn(System.Action<bool> callback){
		PlayGamesPlatform.Instance.Authenticate (callback);
	}

	public bool getIsConnected(){
		return PlayGamesPlatform.Instance.IsAuthenticated ();
	}

	/// <summary>
	/// Stores the progress from PlayerPrefs as JSON under "SAVE", and in the saved games when
	/// signed in.
	/// </summary>
	public void SaveData(){
		string json = JsonUtility.ToJson (GameDataManagerScript.getLocalSave ());
		PPC.SetString ("SAVE", json);
		PlayerPrefs.Save ();

		if (getIsConnected ()) {
			PlayGamesPlatform.Instance.CommitSavedGame (PPC.SAVENAME, Encoding.UTF8.GetBytes (json), null);
		}
	}

	public void UnlockAchievement(string id){
		if (getIsConnected ()) {
			PlayGamesPlatform.Instance.ReportProgress (id, 100.0, null);
		}
	}

	public void IncrementAchievement(string id, int steps){
		if (getIsConnected ()) {
			PlayGamesPlatform.Instance.IncrementAchievement (id, steps, null);
		}
	}

	public void ReportScore(string leaderboardId, int score){
		if (getIsConnected ()) {
			PlayGamesPlatform.Instance.ReportScore (score, leaderboardId, null);
		}
	}

	public void ShowAchievements(){
		PlayGamesPlatform.Instance.ShowAchievementsUI ();
	}

	public void ShowLeaderboards(){
		PlayGamesPlatform.Instance.ShowLeaderboardUI ();
	}
}
