/*
 * Runs the race music player: it finds its widgets under the root Canvas, wires buttons and
 * sliders, and plays either bundled clips (mode 1 of the "Select music" pref) or streams (modes 2
 * and 3) from a web API. In mode 2, Start posts a guest login; SendPost reads the token and starts
 * GetRadio, which builds the stream URLs and names and loads the first stream. next and prev add
 * one to pendingStreams per call and WaitForStream plays a stream only when that count reaches 0.
 * Update moves the progress display and advances at clip end or after 3 s stuck at 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using System.Text;
using System;

public class MMusicRaceScript : MonoBehaviour {
    public AudioClip noise;
    /// <summary>
    /// Bundled clips for mode 1; Start points currentMusics at this array.
    /// </summary>
    public AudioClip[] musicMilTicket;
    /// <summary>
    /// Stream URLs indexed by musicId; GetRadio replaces the array with one URL per song in the
    /// list.
    /// </summary>
    public string[] musicRadio;
    private Text artistName;
    private Text musicText;
    private Text musicTime;
    private Text musicDuration;
    private Slider musicSoundSlider;
    private Slider effectSoundSlider;
    private Slider musicProgress;
    private Button playBtn;
    private Button pauseBtn;
    private Button nextBtn;
    private Button prevBtn;
    private Button lowMusicBtn;
    private Button lowEffectBtn;
    private Button highMusicBtn;
    private Button highEffectBtn;
    /// <summary>
    /// Song names kept in step with musicRadio, so musicId picks both the stream and its label.
    /// </summary>
    private string[] songName;

    /// <summary>
    /// Index into whichever list the mode plays; next and prev wrap it at both ends.
    /// </summary>
    private int musicId { get; set; }
    private bool pauseState { get; set; }
    private string token { get; set; }

    AudioClip[] currentMusics;
    AudioSource audio;
    AudioSource audioNoise;

    /// <summary>
    /// Seconds during which audio.time read 0; only an advance resets it, so separate stalls add
    /// up.
    /// </summary>
    float lastTime { get; set; }
    /// <summary>
    /// Stream requests not yet finished: next and prev add one per call, WaitForStream takes one
    /// away when its request ends.
    /// </summary>
    int pendingStreams;

    WWW www;
    /// <summary>
    /// Where the radio web API is, as "http://host:port"; empty keeps the address the requests
    /// name.
    /// </summary>
    public string apiAddress = string.Empty;
    /// <summary>
    /// Loading indicator, shown while a stream is fetched and hidden once it plays.
    /// </summary>
    private Transform radioComponent;
    private Text infoMusicName;

    // Use this for initialization
    void Start () {
        // Must run first: every slider, text and button used below is looked up here.
        getCanvasValues();

        // A volume never saved falls back to full volume; a saved 0 stays 0.
        if (PlayerPrefs.HasKey("Music volume")) { 
            musicSoundSlider.value = PlayerPrefs.GetFloat("Music volume");     
        } else {
            musicSoundSlider.value = 1;
            
        }

        if (PlayerPrefs.HasKey("Effect volume")) { 
            effectSoundSlider.value = PlayerPrefs.GetFloat("Effect volume");     
        } else {
            effectSoundSlider.value = 1;
        }

        // A missing or 0 choice is saved as 1, so the bundled clips are the default.
        if (PlayerPrefs.GetInt("Select music") == 0) {
            PlayerPrefs.SetInt("Select music", 1);
        }

        musicId = 0;
       currentMusics = musicMilTicket;        

        // The object needs at least two AudioSources: the first plays music, the second the radio
        // noise.
        AudioSource[] sources = GetComponents<AudioSource>();
        audioNoise = sources[1];
        audio = sources[0];
        if (PlayerPrefs.GetInt("Select music") == 1) {
            audio.clip = currentMusics[musicId];
            audio.Play();
            changeSongName ();
        } else if (PlayerPrefs.GetInt("Select music") == 2) {
            // The login and song list arrive over later frames through SendPost and GetRadio.
            Post();
        } else if (PlayerPrefs.GetInt("Select music") == 3) {
        }
        audio.volume = musicSoundSlider.value;
        audioNoise.volume = musicSoundSlider.value;
        // The length comes from the bundled clip at index 0 even in radio mode, until
        // WaitForStream sets the stream's length.
        musicProgress.maxValue = currentMusics[musicId].length;
        musicProgress.value = 0;
        pauseState = false;
        playAction ();
        lastTime = 0f;
    }

    private void getCanvasValues() {
        Transform canvas = null;
        Transform panel = null;

        // Takes the Panel child of a root object named Canvas; such an object must exist, or the
        // Find below has nothing to search.
        foreach (Transform item in FindObjectsOfType<Transform>()) {
            if (item.parent == null && item.name.Equals("Canvas")) {
                canvas = item.Find("Panel");
            }
        }

        panel = canvas.Find("PanelDown");

        artistName = panel.Find("PlayerComponent").Find("ArtistName").GetComponent<Text>();
        musicText = panel.Find("PlayerComponent").Find("MusicName").GetComponent<Text>();
        musicTime = panel.Find("PlayerComponent").Find("MusicTime").GetComponent<Text>();
        musicDuration = panel.Find("PlayerComponent").Find("MusicDuration").GetComponent<Text>();
        musicSoundSlider = panel.Find("VolumeComponent").Find("MusicSlider").GetComponent<Slider>();
        effectSoundSlider = panel.Find("VolumeComponent").Find("EffectsSlider").GetComponent<Slider>();
        musicProgress = panel.Find("PlayerComponent").Find("MusicProgress").GetComponent<Slider>();
        playBtn = panel.Find("PlayerComponent").Find("Play").GetComponent<Button>();
        pauseBtn = panel.Find("PlayerComponent").Find("Pause").GetComponent<Button>();
        nextBtn = panel.Find("PlayerComponent").Find("Next").GetComponent<Button>();
        prevBtn = panel.Find("PlayerComponent").Find("Prev").GetComponent<Button>();

        lowMusicBtn = panel.Find("VolumeComponent").Find("LowMusicVolume").GetComponent<Button>();
        lowEffectBtn = panel.Find("VolumeComponent").Find("LowEfferctVolume").GetComponent<Button>();
        highMusicBtn = panel.Find("VolumeComponent").Find("HighMusicVolume").GetComponent<Button>();
        highEffectBtn = panel.Find("VolumeComponent").Find("HighEfferctVolume").GetComponent<Button>();

        // canvas holds the Panel, so its parent is the Canvas, where these two objects sit.
        radioComponent = canvas.parent.Find("RadioComponent");
        infoMusicName = canvas.parent.Find("InfoMusicName").GetComponent<Text>();

        playBtn.onClick.AddListener(() => {
            play();
        });

        pauseBtn.onClick.AddListener(() => {
            pause();
        });

        nextBtn.onClick.AddListener(() => {
            next();
        });

        prevBtn.onClick.AddListener(() => {
            prev();
        });

        lowMusicBtn.onClick.AddListener(() => {
            muteMusic();
        });

        lowEffectBtn.onClick.AddListener(() => {
            muteEffects();
        });

        highMusicBtn.onClick.AddListener(() => {
            highMusic();
        });

        highEffectBtn.onClick.AddListener(() => {
            highEffects();
        });

        //addListener

        musicProgress.onValueChanged.AddListener((value) =>
        {
                // This fires both on user drags and on Update's writes of the current second.
                musicProgressChange();
        });

        // Each slider move saves the volume at once, so PlayerPrefs always holds the last value.
        musicSoundSlider.onValueChanged.AddListener((value) => {
            SubmitSliderMusicSetting();
        });

        effectSoundSlider.onValueChanged.AddListener((value) => {
            SubmitSliderEffectSetting();
        });
    }

    
    // Update is called once per frame
    void Update () {
        if(audio != null && audio.clip != null) {
            // The slider shows whole seconds, e.g. 73.8 s of playback shows as 73.
            musicProgress.value = Mathf.FloorToInt(audio.time);

            // audio.time reads 0 while a stream loads, after a failed stream, or while stopped at
            // the start; after more than 3 s in total the player skips ahead.
            if (audio.time == 0) {
                lastTime += Time.deltaTime;
            }

            musicDuration.text = convertTimeToString(audio.clip.length) + string.Empty;
            musicTime.text = convertTimeToString(musicProgress.value) + string.Empty;

            if (lastTime > 3) {
                lastTime = 0f;
                next();
            }

            // Whole-second match of position and length ends the song: a 185.4 s clip advances
            // once playback reaches 185 s.
            if (Mathf.FloorToInt(audio.time) == Mathf.FloorToInt(audio.clip.length)) {
                lastTime = 0f;
                next();
            }
        }        
	}

    public void next() {
        // Each call adds to the count whatever the mode, so WaitForStream only plays the stream
        // from the newest click.
        pendingStreams++;
        pauseState = false;
        if (PlayerPrefs.GetInt("Select music") == 1) {

            // Wraps at the end: with 3 clips, musicId 2 goes back to 0.
            if (musicId < currentMusics.Length - 1) {
                musicId++;
            } else {
                musicId = 0;
            }
            audio.clip = currentMusics[musicId];
            audio.time = 0;
            audio.Play();
        } else if (PlayerPrefs.GetInt("Select music") == 2) {
            if (musicId < musicRadio.Length - 1) {
                musicId++;
            } else {
                musicId = 0;
            }
            // Music stops and noise resumes while the stream loads; WaitForStream reverses both
            // when it plays.
            audio.Pause();
            LoadStream(musicRadio[musicId]);
            audioNoise.UnPause();
            radioComponent.gameObject.SetActive(true);
        } else if (PlayerPrefs.GetInt("Select music") == 3) {
            if (musicId < musicRadio.Length - 1) {
                musicId++;
            } else {
                musicId = 0;
            }
            audio.Pause();
            LoadStream(musicRadio[musicId]);
            audioNoise.UnPause();
            radioComponent.gameObject.SetActive(true);
        }

        changeSongName();
        audio.volume = musicSoundSlider.value;
        audioNoise.volume = musicSoundSlider.value;
        // Before the first stream has played there is no clip; WaitForStream sets the length then.
        if (audio.clip)
            musicProgress.maxValue = audio.clip.length;
        musicProgress.value = 0;
        playAction();
        
    }

    public void prev() {
        pendingStreams++;
        // This wraps to the last track of the list the mode plays: the bundled clips or the radio.
        if (musicId != 0) {
            musicId--;
        } else {
            // With 5 stream URLs in mode 2, musicId 0 steps back to 4.
            musicId = (PlayerPrefs.GetInt("Select music") == 1 ? currentMusics.Length : musicRadio.Length) - 1;
        }
        pauseState = false;
        if (PlayerPrefs.GetInt("Select music") == 1) {
            audio.clip = currentMusics[musicId];
            audio.time = 0;
            audio.Play();
        } else if (PlayerPrefs.GetInt("Select music") == 2) {
            audio.Pause();
            LoadStream(musicRadio[musicId]);
            audioNoise.UnPause();
            radioComponent.gameObject.SetActive(true);
        } else if (PlayerPrefs.GetInt("Select music") == 3) {
            audio.Pause();
            LoadStream(musicRadio[musicId]);
            audioNoise.UnPause();
            radioComponent.gameObject.SetActive(true);
        }

        changeSongName();
        audio.volume = musicSoundSlider.value;
        audioNoise.volume = musicSoundSlider.value;
        if (audio.clip)
            musicProgress.maxValue = audio.clip.length;
        musicProgress.value = 0;
        playAction();

        // Reports the song shown after the step, since changeSongName has already run.
        Analytics.CustomEvent("MusicButton", new Dictionary<string, object>{
                { "Button", "Prev" },
                { "Song", musicText.text }
            });
    }

    //Pause
    public void pause() {
        // Pausing keeps the playback position, so play resumes where it stopped.
        pauseState = true;
        audio.Pause();
        pauseAction();
        Analytics.CustomEvent("MusicButton", new Dictionary<string, object>{
                { "Button", "Pause" },
                { "Song", musicText.text }
            });
    }

    public void play() {
        pauseState = false;
        audio.UnPause();
        playAction();
        Analytics.CustomEvent("Play", new Dictionary<string, object>{
                { "Button", "Play" },
                { "Song", musicText.text }
            });
    }

    /// <summary>
    /// Start sets this slider before it looks up the AudioSources, so this can run while audio is
    /// still null; the volume is saved either way.
    /// </summary>
    public void SubmitSliderMusicSetting()
    {
        if(audio != null) {
            audio.volume = musicSoundSlider.value;
            audioNoise.volume = musicSoundSlider.value;
        }
        PlayerPrefs.SetFloat("Music volume", musicSoundSlider.value);
    }

    public void SubmitSliderEffectSetting() {
        PlayerPrefs.SetFloat("Effect volume", effectSoundSlider.value);
    }

    private void playAction() {
        pauseBtn.gameObject.SetActive(true);
        playBtn.gameObject.SetActive(false);
    }

    private void pauseAction() {
        pauseBtn.gameObject.SetActive(false);
        playBtn.gameObject.SetActive(true);
    }

    public void musicProgressChange()
    {
        // Seeks only when there is a clip and the slider value lies before its end, so a value at
        // or past the length never reaches audio.time.
        if (musicProgress && audio.clip && audio.clip.length > musicProgress.value)
            audio.time = musicProgress.value;
    }

    public void muteMusic() {
        if(audio != null) {
            audio.volume = 0;
            
        }
        // Uses 0.001, the lowest volume the buttons set.
        musicSoundSlider.value = 0.001f;
        PlayerPrefs.SetFloat("Music volume", 0.001f); 
    }

    public void muteEffects() {
        // Uses 0.001, as muteMusic does.
        effectSoundSlider.value = 0.001f;
        PlayerPrefs.SetFloat("Effect volume", 0.001f); 
    }

    public void highMusic() {
        if(audio != null) {
            audio.volume = 1;
            
        }
        musicSoundSlider.value = 1;
        PlayerPrefs.SetFloat("Music volume", 1); 
    }

    public void highEffects() {
        effectSoundSlider.value = 1;
        PlayerPrefs.SetFloat("Effect volume", 1);
    }

    /// <summary>
    /// Splits seconds into minutes and seconds with two-digit padding: 125 gives minutes 2.08 and
    /// seconds 5, so "02:05".
    /// </summary>
    private string convertTimeToString(float time) {
        float minutes = time / 60; //Divise by 60 to get total minutes
        float seconds = time % 60;//Use the euclidean division for the seconds.

        //Format the string prepending zeros and the correct formatting.
        string beforMinutes = minutes < 10 ? "0" : string.Empty;
        string beforSecond = seconds < 10 ? ":0" : ":";

        //write elapsed time
        return beforMinutes + Mathf.FloorToInt(minutes) + beforSecond + Mathf.FloorToInt(seconds);
    }

    /// <summary>
    /// The request's address on apiAddress, when that is set.
    /// </summary>
    private string api(string url) {
        // With apiAddress set, only the path and query of the request are kept and added to it,
        // e.g. /v1/songs/7/stream?quality=low goes to apiAddress; empty leaves the request as
        // named.
        return apiAddress == string.Empty ? url : apiAddress + new Uri(url).PathAndQuery;
    }

    private AudioClip getClipAudio(string link) {
        return new WWW(link).GetAudioClip();
    }

    /// <summary>
    /// Mode 1 shows the clip's name, mode 2 the name from the song list, and mode 3 leaves the
    /// labels as they are; artistName is cleared in modes 1 and 2.
    /// </summary>
    private void changeSongName() {
        if (PlayerPrefs.GetInt("Select music") == 1) {
            artistName.text = string.Empty;
            musicText.text = currentMusics[musicId].name;
            infoMusicName.GetComponent<InfoMusicNameScript>().showText(currentMusics[musicId].name);
        } else if (PlayerPrefs.GetInt("Select music") == 2) {
            artistName.text = string.Empty;
            musicText.text = songName[musicId];

            infoMusicName.GetComponent<InfoMusicNameScript>().showText(songName[musicId]);
        } else if (PlayerPrefs.GetInt("Select music") == 3) {
        }
    }

    /// <summary>
    /// Each call starts its own wait; pendingStreams decides which of several waits gets to play.
    /// </summary>
    public void LoadStream(string url) {
        WWW www = new WWW(url);
        StartCoroutine(WaitForStream(www));
    }

    IEnumerator WaitForStream(WWW myStream) {
        yield return myStream;
        // Two quick clicks make the count 2: the first stream to finish brings it to 1 and is
        // dropped, the second brings it to 0 and plays.
        pendingStreams--;
        if (myStream.error == null && pendingStreams == 0) {
            // Not 3D, streamed while it downloads, decoded as Ogg Vorbis.
            audio.clip = myStream.GetAudioClip(false, true, AudioType.OGGVORBIS);
            audio.volume = musicSoundSlider.value;
            audioNoise.volume = musicSoundSlider.value;
            musicProgress.maxValue = audio.clip.length;
            musicProgress.value = 0;
            audio.Play();
            // Once the stream plays, the noise and loading indicator are turned off.
            audioNoise.Pause();
            radioComponent.gameObject.SetActive(false);
        } else {
            Debug.Log("myStream error: " + myStream.error);
            // A failed newest stream leaves the music at 0, where Update's stall check skips to
            // the next song.
            if (pendingStreams == 0)
                audio.time = 0;
        }
    }

    IEnumerator WaitForJson(WWW json) {
        yield return json;
    }

    private void Post() {
        var form = new WWWForm();

        form.AddField("username", "guest");
        form.AddField("password", "guest");
        form.AddField("grant_type", "password");

        //Create JSON String
        var formData = Encoding.ASCII.GetBytes("{\"username\":\"guest\",\"password\":\"guest\",\"grant_type\":\"password\"}");
        Dictionary<string, string> headers = form.headers;
        headers["Content-Type"] = "application/json";

        // The response is read by SendPost over later frames.
        var www = new WWW(api("https://api.mymixtapez.com/auth/login"), formData, headers);
        StartCoroutine(SendPost(www));
    }

    /// <summary>
    /// Waits for the song list over the next frames, without holding up the game, then loads the
    /// first stream.
    /// </summary>
    private IEnumerator GetRadio() {
        // The token from SendPost goes in the Authorization header, as the stream URLs below carry
        // it too.
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/json";
        headers["Authorization"] = "Bearer " + token;

        var www = new WWW(api("https://api.mymixtapez.com/v1/discovers/trending-songs"), null, headers);
        yield return www;
        // A refused token comes back as an error status whose text names invalid_token.
        if (www.error == null || www.text.Contains("invalid_token")) {
            Song[] songs = JsonHelper.FromJson<Song>(www.text);
            int i = 0;
            // JsonHelper returns null when the text names invalid_token; the player then falls
            // back to the bundled clips and saves mode 1.
            if (songs == null) {
                PlayerPrefs.SetInt("Select music", 1);
                audio.clip = currentMusics[musicId];
                audio.Play();
                changeSongName();
                yield break;
            }
            int tamanho = songs.Length;
            // Both arrays are sized to the list, keeping URL and name at the same index.
            musicRadio = new string[tamanho];
            songName = new string[tamanho];
            

            foreach (Song song in songs) {
                // Each URL asks for the low-quality stream of that song id and carries the token
                // in its query.
                musicRadio[i] = api("https://api.mymixtapez.com/v1/songs/" + song.id + "/stream?quality=low&access_token=" + token);
                songName[i] = song.name;
                i++;
            }
            changeSongName();
            // The first stream is the one request pending, so its completion brings the count to 0.
            pendingStreams = 1;
            LoadStream(musicRadio[musicId]);
        } else {
            Debug.Log("myStream error: " + www.error);
        }


        // These run after both branches; in the success branch the noise and indicator stay on
        // until WaitForStream turns them off.
        radioComponent.gameObject.SetActive(true);
        audioNoise.clip = noise;
        audioNoise.Play();
    }

    /// <summary>
    /// Waits for the login over the next frames, reads the token once it has arrived without an
    /// error, then asks for the song list with it.
    /// </summary>
    IEnumerator SendPost(WWW www) {
        yield return www;
        // On an error the token stays as it was, and GetRadio below still asks with it.
        if (www.error == null) {
            AuthenticationJson auth = JsonUtility.FromJson<AuthenticationJson>(www.text);
            token = auth.access_token;
        } else {
            Debug.Log(www.error);
        }
        StartCoroutine(GetRadio());
    }

    /// <summary>
    /// Asks for the song list, shows the indicator, starts the noise and sets one pending stream;
    /// WaitForJson only waits for the reply and reads nothing from it.
    /// </summary>
    private void GetResponse() {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/json";
        headers["Authorization"] = "Bearer " + token;

        var www = new WWW(api("https://api.mymixtapez.com/v1/discovers/trending-songs"), null, headers);
        StartCoroutine(WaitForJson(www));

        radioComponent.gameObject.SetActive(true);
        audioNoise.clip = noise;
        audioNoise.Play();
        pendingStreams = 1;
    }

    /// <summary>
    /// JsonUtility parses only objects, so a top-level array is wrapped as {"Items": ...} before
    /// parsing and unwrapped after.
    /// </summary>
    public static class JsonHelper {
        public static T[] FromJson<T>(string json) {
            string newJson = "{\"Items\":" + json + "}";
            // Any text naming invalid_token gives null instead of a parse, which GetRadio treats
            // as a refused login.
            if (newJson.Contains("invalid_token")) {
                return null;
            }
            Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(newJson);
            return wrapper.Items;
        }

        /// <summary>
        /// The inverse of FromJson: it writes the array as {"Items":[...]}.
        /// </summary>
        public static string ToJson<T>(T[] array) {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.Items = array;
            return JsonUtility.ToJson(wrapper);
        }

        [Serializable]
        private class Wrapper<T> {
            public T[] Items;
        }
    }

}
