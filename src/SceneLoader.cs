using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading scene's part: loads the scene named by "Scene Selection" (empty: home).
/// </summary>
public class SceneLoader : MonoBehaviour
{
    void Start()
    {
        string scene = PlayerPrefs.GetString("Scene Selection");
        SceneManager.LoadSceneAsync(scene == "" ? "SceneHomeNew" : scene);
    }
}
