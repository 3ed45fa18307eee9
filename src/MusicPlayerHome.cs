/*
 * Loops five numbered home tracks from the streaming assets folder, keeping one instance and a
 * statically shared audio source. Update creates the source on first use, applies the stored music
 * volume whenever it changes, and, when the source is silent with no load pending, resumes from
 * the saved track and calls Next. Next and Back move the track number, start LoadFile and stop
 * playback. LoadFile names the finished clip after its file, and Update plays it only when that
 * name matches the current number.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MusicPlayerHome : MonoBehaviour
{
    AudioClip _audioClip;
    private bool _audioClipReady = false;
    private bool _audioClipLoading = false;

    private int _numberMusic;
    private string _absolutePathMusics;
    /// <summary>
    /// Static, so one source is shared across instances; Update adds it to this object if it is
    /// missing.
    /// </summary>
    private static AudioSource _audioSource = null;
    private float volumeTemp;

    private static MusicPlayerHome instance = null;
    private static bool _preLoading = false;

    private void Awake()
    {
    }

    void Start()
    {
        // Keeps the first instance, and later copies destroy their game object.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        _absolutePathMusics = Application.streamingAssetsPath + "/Musics/Home";
    }

    public void Back(float volume)
    {
        _audioSource.volume = volume;

        if (_numberMusic < 2)
        {
            _numberMusic = 5;
        }
        else
        {
            _numberMusic--;
        }

        StartCoroutine(LoadFile(_absolutePathMusics + "/" + _numberMusic + ".mp3"));

        PPC.SetInt("LastMusicPlayed", _numberMusic);
        _audioClipReady = true;
        _audioClipLoading = true;
        _audioSource.Stop();
    }

    public void Next(float volume)
    {
        _audioSource.volume = volume;

        if (_numberMusic > 4)
        {
            _numberMusic = 1;
        }
        else
        {
            _numberMusic++;
        }

        StartCoroutine(LoadFile(_absolutePathMusics + "/" + _numberMusic + ".mp3"));

        PPC.SetInt("LastMusicPlayed", _numberMusic);
        // Set before the load finishes. The name check in Update keeps an older clip from playing
        // until this track's clip arrives.
        _audioClipReady = true;
        _audioClipLoading = true;
        _audioSource.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        if (_audioSource == null)
        {
            _audioSource = gameObject.AddComponent<AudioSource>();
        }

        // Polls the stored volume each frame, so a change saved elsewhere takes effect without any
        // call here.
        if(volumeTemp != PPC.GetFloat("Music volume"))
        {
            volumeTemp = PPC.GetFloat("Music volume");
            _audioSource.volume = PPC.GetFloat("Music volume");
        }

        if (!_audioSource.isPlaying)
        {
            if (!_audioClipLoading && !_preLoading)
            {
                _preLoading = true;
                _numberMusic = PPC.GetInt("LastMusicPlayed");
                Next(_audioSource.volume);
                PPC.SetInt("LastMusicPlayed", _numberMusic);
            }
            // Example: after Next moves to 3, a clip named 2.mp3 is still held, and only 3.mp3
            // from LoadFile passes this check.
            if (_audioClipReady && _audioClip && _audioClip.name == _numberMusic + ".mp3")
            {
                _audioClipReady = false;
                _audioClipLoading = false;
                _audioSource.clip = _audioClip;
                _audioSource.Play();
            }
        }
        else
        {
            _preLoading = false;
        }
    }

    private IEnumerator LoadFile(string path)
    {
        WWW www;

        //Load audio from a path that is already a URL
        if (_absolutePathMusics.Contains("://"))
        {
            www = new UnityEngine.WWW(path);
        }
        else
        {
            //Load audio from a local file path
            www = new UnityEngine.WWW("file://" + path);
        }

        //Load audio
        var clip = www.GetAudioClip(false);

        while (clip.loadState != AudioDataLoadState.Loaded && clip.loadState != AudioDataLoadState.Failed)
        {
            yield return www;
        }
        www.Dispose();

        // A track that fails to load clears the loading flags, so Update loads the one after it.
        if (clip.loadState == AudioDataLoadState.Failed)
        {
            _audioClipLoading = false;
            _preLoading = false;
            yield break;
        }

        // A path ending in /Home/3.mp3 gives 3.mp3, the name that Update compares.
        clip.name = Path.GetFileName(path);
        _audioClip = clip;
        _audioClipReady = true;
    }
}
