using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start screen's controller, beside AssetBubdleManagerScript: once the content bundle is
/// ready it signs the player in and leaves for the home scene.
/// </summary>
public class StartScreenScript : MonoBehaviour {

	/// <summary>
	/// Signs in through GPGManagerScript, then opens the home scene whether or not the sign-in
	/// succeeded, so the game is playable offline.
	/// </summary>
	public void LoginManager(){
		GPGManagerScript.Instance.signIn ((success) => {
			Debug.Log ("Google Play sign-in: " + success);
			SceneManager.LoadScene ("SceneHomeNew");
		});
	}
}
