/*
 * Plays the five home tracks in a loop, loading each numbered mp3 from the streaming assets folder
 * through a coroutine. Only the first instance survives Awake, and later copies destroy their game
 * object. Nothing plays until EnableMusic, Resume, Next or Back clears the disabled flag. Update
 * then sees that the source is silent, resumes from the track number stored under LastMusicPlayed,
 * and calls Next, which starts LoadFile. When the coroutine marks the clip ready, the next Update
 * gives it to the source and plays it, and each successful load also enables buttons on the
 * MusicRaceScript on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Music
{
    public class MusicPlayerScene : MonoBehaviour
    {
        AudioClip _audioClip;
        private bool _audioClipReady = false;
        private bool _audioClipLoading = false;
        private AudioSource _audioSource;
        private string _absolutePathMusics;
        /// <summary>
        /// Current track number, in 1..5 once Next or Back has run. It names the file (3 gives
        /// 3.mp3) and, minus one, indexes _musics.
        /// </summary>
        private int _numberMusic;
        private MusicRaceScript _musicRaceScript;
        /// <summary>
        /// Display names in track order: entry 0 belongs to 1.mp3 and entry 4 to 5.mp3.
        /// </summary>
        List<string> _musics = new List<string>
        {
            "Bad Habits ft. BadoDeadFresh",
            "Im On 10",
            "Lil Cali n Pakistan [Prod. By Quay Global] (Feat. Lil Baby)",
            "Rolling Stone [Prod. By Aquality]",
            "Part of the Game"
        };

        private static MusicPlayerScene _instance;
        /// <summary>
        /// Static, so every instance shares it. It is set when Update starts the automatic load and
        /// cleared once the source is playing or a load fails, so a silent source does not make
        /// Update re-read the saved track and advance again each frame.
        /// </summary>
        private static bool _preLoading = false;
        /// <summary>
        /// Starts true, so Update does nothing until a public method clears it.
        /// </summary>
        private bool _disabled = true;

        private void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }
            _instance = this;

            _absolutePathMusics = Application.streamingAssetsPath + "/Musics/Home";

            if (_audioSource == null)
            {
                _audioSource = gameObject.AddComponent<AudioSource>();
            }
        }

        private void Start()
        {
            _musicRaceScript = GetComponent<MusicRaceScript>();
            // With no saved volume the music starts at full volume.
            _audioSource.volume = PlayerPrefs.GetFloat("Music volume", 1f);
        }

        public void Pause()
        {
            _disabled = true;
            _audioSource.Pause();
        }

        public void Resume()
        {
            _disabled = false;
            _audioSource.Play();
        }

        public string GetName()
        {
            // Needs _numberMusic in 1..5, which holds once Next or Back has run.
            return _musics[_numberMusic - 1];
        }

        public void EnableMusic()
        {
            _disabled = false;
        }

        public void Next(float volume)
        {
            _audioSource.volume = volume;
            // Wraps forward: 5 goes to 1, and any lower value, including 0 when nothing was saved,
            // goes up by one.
            if (_numberMusic > 4)
            {
                _numberMusic = 1;
            }
            else
            {
                _numberMusic++;
            }

            _disabled = false;
            _audioClipLoading = true;

            StartCoroutine(LoadFile(_absolutePathMusics + "/" + _numberMusic + ".mp3"));
            PlayerPrefs.SetInt("LastMusicPlayed", _numberMusic);
            // Stopping makes isPlaying false, so Update plays the new clip as soon as LoadFile
            // marks it ready.
            _audioSource.Stop();
        }

        public void SetVolume(float volume)
        {
            _audioSource.volume = volume;
        }

        public void Back(float volume)
        {
            _audioSource.volume = volume;
            // Wraps backward: 1 or 0 goes to 5, and higher values drop by one.
            if (_numberMusic < 2)
            {
                _numberMusic = 5;
            }
            else
            {
                _numberMusic--;
            }

            _disabled = false;
            _audioClipLoading = true;

            StartCoroutine(LoadFile(_absolutePathMusics + "/" + _numberMusic + ".mp3"));

            PlayerPrefs.SetInt("LastMusicPlayed", _numberMusic);
            _audioSource.Stop();
        }

        // Update is called once per frame
        void Update()
        {
            if (_disabled) return;

            if (!_audioSource.isPlaying)
            {
                // Runs only when no load is pending, and continues from the saved track: with 3
                // stored, Next loads 4.mp3.
                if (!_audioClipLoading && !_preLoading)
                {
                    _preLoading = true;
                    _numberMusic = PlayerPrefs.GetInt("LastMusicPlayed");
                    Next(_audioSource.volume);
                    PlayerPrefs.SetInt("LastMusicPlayed", _numberMusic);
                }
                if (_audioClipReady)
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
            // Frees the sample data of the clip that is about to be replaced.
            if (_audioClip)
            {
                //Unload existing clip data
                _audioClip.UnloadAudioData();
            }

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

            // Waits frame by frame until the clip has either loaded or failed.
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

            // The buttons are enabled only after a successful load.
            _musicRaceScript.EnableButtons();

            _audioClip = clip;
            _audioClipReady = true;
        }
    }
}
