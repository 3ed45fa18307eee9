/*
 * Picks two achievement identifier strings, one for points and one for time, from the active scene
 * name in Awake, and returns them through two getters. A scene name that matches none of the six
 * listed names leaves both strings null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoogleConstantsScript : MonoBehaviour {
	private string googlePoints;
	private string googleTime;

	// Use this for initialization
	void Awake () {

		// Scene names are compared exactly and are case-sensitive, so a renamed scene falls
		// through to the null case.
		if (SceneManager.GetActiveScene().name == "Scene79EssexNew") {
			googlePoints = "YOUR_ACHIEVEMENT_ID_SCENE79ESSEXNEW_POINTS";
			googleTime = "YOUR_ACHIEVEMENT_ID_SCENE79ESSEXNEW_TIME";
		}
		else if (SceneManager.GetActiveScene().name == "SceneSouthGreenStreetReverse") {
			googlePoints = "YOUR_ACHIEVEMENT_ID_SCENESOUTHGREENSTREETREVERSE_POINTS";
			googleTime = "YOUR_ACHIEVEMENT_ID_SCENESOUTHGREENSTREETREVERSE_TIME";
		} 
		else if (SceneManager.GetActiveScene().name == "SceneSouthGreenStreet") {
			googlePoints = "YOUR_ACHIEVEMENT_ID_SCENESOUTHGREENSTREET_POINTS";
			googleTime = "YOUR_ACHIEVEMENT_ID_SCENESOUTHGREENSTREET_TIME";
		} 
		else if (SceneManager.GetActiveScene().name == "Scene79EssexReverse") {
			googlePoints = "YOUR_ACHIEVEMENT_ID_SCENE79ESSEXREVERSE_POINTS";
			googleTime = "YOUR_ACHIEVEMENT_ID_SCENE79ESSEXREVERSE_TIME";
		} 
		else if (SceneManager.GetActiveScene().name == "SceneReverse") {
			googlePoints = "YOUR_ACHIEVEMENT_ID_SCENEREVERSE_POINTS";
			googleTime = "YOUR_ACHIEVEMENT_ID_SCENEREVERSE_TIME";
		} 
		else if (SceneManager.GetActiveScene().name == "Scene") {
			googlePoints = "YOUR_ACHIEVEMENT_ID_SCENE_POINTS";
			googleTime = "YOUR_ACHIEVEMENT_ID_SCENE_TIME";
		}

	}
	
	/// <summary>
	/// Returns null if called before Awake has run or when the scene matched no name.
	/// </summary>
	public string getGooglePoints(){
		return googlePoints;
	}

	public string getGoogleTime(){
		return googleTime;
	}

	/// <summary>
	/// The step argument is not read here.
	/// </summary>
	public void setAchievement(int step, string city){
		//Achievement
		if (city.Equals ("Chicago")) {
		}
	}
}
