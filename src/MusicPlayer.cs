using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    AudioClip audioClip;
    private bool audioClipReady = false;
    private bool audioClipLoading = false;
    AudioSource audioSource;
    private string absolutePathMusics;
    // Use this for initialization
    void Start()
    {
        absolutePathMusics = Application.streamingAssetsPath + "/Musics";
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!audioSource.isPlaying)
        {
            // The loading flag stops a new load from starting every frame while one is pending. It
            // is cleared only when the clip reaches the source.
            if (!audioClipLoading)
            {
                audioClipLoading = true;
                System.Random rnd = new System.Random();
                // The upper bound is exclusive, so this picks 1.mp3 to 5.mp3.
                string rndFile = rnd.Next(1, 6).ToString();
                StartCoroutine(LoadFile(absolutePathMusics + "/" + rndFile + ".mp3"));
            }
            if (audioClipReady)
            {
                audioClipReady = false;
                audioClipLoading = false;
                audioSource.clip = audioClip;
                audioSource.Play();
            }
        }
    }

    private IEnumerator LoadFile(string path)
    {
        WWW www;

        //Load audio from a path that is already a URL
        if (absolutePathMusics.Contains("://"))
            www = new UnityEngine.WWW(path);
        else

            //Load audio from a local file path
            www = new UnityEngine.WWW("file://" + path);

        //Load audio
        var clip = www.GetAudioClip(false);

        // Waits until the clip reaches Loaded or Failed. A failed clip clears the loading flag, so
        // Update picks another file.
        while (clip.loadState != AudioDataLoadState.Loaded && clip.loadState != AudioDataLoadState.Failed) {
            yield return www;
        }
        www.Dispose();
        if (clip.loadState == AudioDataLoadState.Failed) {
            audioClipLoading = false;
            yield break;
        }

        clip.name = Path.GetFileName(path);
        audioClip = clip;
        audioClipReady = true;
    }
}
