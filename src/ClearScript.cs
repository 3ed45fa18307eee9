/*
 * On start, logs, unloads unused assets and forces a garbage collection, then picks the next scene
 * from LOADED in PPC. A value of 1 hides loadingObj and a value of 2 hides startObj, and both load
 * SceneHomeNew. Any other value hides loadingObj and loads SceneStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClearScript : MonoBehaviour
{
    public GameObject startObj;
    public GameObject loadingObj;
  
    // Use this for initialization
    void Start()
    {
        Debug.LogError("----- SCENE CLEAN REACHED -----");
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        if (PPC.GetInt("LOADED") == 1) {
            loadingObj.SetActive(false);
            StartCoroutine(WaitABit("SceneHomeNew"));
        } else if (PPC.GetInt("LOADED") == 2) {
            startObj.SetActive(false);
            StartCoroutine(WaitABit("SceneHomeNew"));
        } else {
            loadingObj.SetActive(false);
            StartCoroutine(WaitABit("SceneStart"));
        }
    }

    IEnumerator WaitABit(string sceneToLoad)
    {
        AsyncOperation asyncLoad = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneToLoad);
        // Yields one frame at a time until the asynchronous load reports done.
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }
}
