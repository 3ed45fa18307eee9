/*
 * Builds a settings screen at runtime. Start finds each control under the sibling
 * "CanvasSettings/Components" object, attaches pointer listeners to its EventTrigger component,
 * and restores its state from values stored through PPC. Toggle pairs (control scheme, music
 * source) and the four quality buttons each store a number and switch which child indicator is
 * active. A quality change runs three coroutines that share the stopSpam flag: one hides the
 * loading circle, one applies the level after half a second, and one re-enables input after two
 * seconds. A hidden code panel, opened by tapping the title ten times, shows device details and
 * accepts text codes that edit stored progress until a fixed cut-off day.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class SettingsScript : MonoBehaviour {

    Transform title;
    Transform back;
    Transform credits;
    Transform controllButton;
    Transform controllAccelerometer;
    Transform low;
    Transform medium;
    Transform high;
    Transform ultra;
    Transform ultraWarning;
    Transform ultraExit;
    Transform offline;
    Transform radio;
    Slider musicSlider;
    Slider effectsSlider;
    Transform minMusic;
    Transform minEffect;
    Transform maxMusic;
    Transform maxEffect;
    Transform codeBox;
    InputField code;
    Transform submit;
    Text result;
    Transform loadingCircle;
    /// <summary>
    /// Set for two seconds after a quality button is pressed. While it is true, every quality
    /// handler does nothing, and any WaitApplyGraphic started in that time skips its work.
    /// </summary>
    bool stopSpam;
    Transform version;
    Transform privacyPolicy;

    #region Version 2.0
    /// <summary>
    /// Counts taps on the title. SetCodeBox resets it to 0 on the tenth tap.
    /// </summary>
    int click;
    #endregion
    // Use this for initialization
    void Start()
    {
        // Every lookup below is by child name under this path, except the privacy policy, which is
        // by index. A renamed or missing object makes Find return null, so the first use of it
        // throws and the rest of Start does not run.
        Transform item = this.transform.parent.Find("CanvasSettings").Find("Components");
        loadingCircle = item.Find("LoadingCircle");

        version = item.Find("CodeBox").Find("Version");
        version.GetComponent<Text>().text = "v" + Application.version;

        // The back button gets three listeners here and a PointerClick listener further down.
        // Pressing hides the code box, releasing hides child 0, and moving the pointer off shows
        // child 0 again.
        back = item.Find("Back");
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { backClick(); });
        back.GetComponent<EventTrigger>().triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { backUp(); });
        back.GetComponent<EventTrigger>().triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerExit;
        entry.callback.AddListener((eventData) => { backDown(); });
        back.GetComponent<EventTrigger>().triggers.Add(entry);

        credits = item.Find("Credits");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { creditsUp(); });
        credits.GetComponent<EventTrigger>().triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerExit;
        entry.callback.AddListener((eventData) => { creditsDown(); });
        credits.GetComponent<EventTrigger>().triggers.Add(entry);

        // Found by position rather than by name, so inserting or reordering children under
        // Components changes which object is used here.
        privacyPolicy = item.GetChild(27);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { ppUp(); });
        privacyPolicy.GetComponent<EventTrigger>().triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerExit;
        entry.callback.AddListener((eventData) => { ppDown(); });
        privacyPolicy.GetComponent<EventTrigger>().triggers.Add(entry);
        controllButton = item.Find("ControllButton");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { controllButtonClick(); });
        controllButton.GetComponent<EventTrigger>().triggers.Add(entry);
        controllAccelerometer = item.Find("ControllAccelerometer");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { controllAccelerometerClick(); });
        controllAccelerometer.GetComponent<EventTrigger>().triggers.Add(entry);

        // Both control buttons must already be found at this point, because each handler touches
        // both indicators. A stored 1 selects the button scheme. Any other value, including 0,
        // selects the accelerometer and writes 2 back.
        if (PPC.GetInt("Controll") == 1)
            controllButtonClick();
        else
            controllAccelerometerClick();


        low = item.Find("Low");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { graphicsLowClick(); });
        low.GetComponent<EventTrigger>().triggers.Add(entry);
        medium = item.Find("Medium");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { graphicsMediumClick(); });
        medium.GetComponent<EventTrigger>().triggers.Add(entry);
        high = item.Find("High");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { graphicsHighClick(); });
        high.GetComponent<EventTrigger>().triggers.Add(entry);
        ultra = item.Find("Ultra");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { graphicsUltraClick(); });
        ultra.GetComponent<EventTrigger>().triggers.Add(entry);
        ultraWarning = item.Find("UltraConfirm");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { graphicsUltraWarningClose(); });
        // Child 4 of the confirmation panel is its close button. A click closes the panel, and
        // press and release show and hide that button's own child 0. Child 0 of the panel also
        // closes it on click.
        ultraWarning.GetChild(4).GetComponent<EventTrigger>().triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { ultraWarningCloseClickUp(); });
        ultraWarning.GetChild(4).GetComponent<EventTrigger>().triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { ultraWarningCloseClickDown(); });
        ultraWarning.GetChild(4).GetComponent<EventTrigger>().triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { graphicsUltraWarningClose(); });
        ultraWarning.GetChild(0).GetComponent<EventTrigger>().triggers.Add(entry);
        
        // A stored 0 is replaced by 2, so the High button is marked and later reads get 2. This
        // only marks a button; the quality level itself is not applied at startup.
        if (PPC.GetInt("Graphic") == 0) {
            PPC.SetInt("Graphic", 2);
        }
        SetButtonSelected(PPC.GetInt("Graphic"));

        offline = item.Find("Offline");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { musicOffline(); });
        offline.GetComponent<EventTrigger>().triggers.Add(entry);
        radio = item.Find("Radio");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { musicRadio(); });
        radio.GetComponent<EventTrigger>().triggers.Add(entry);

        // Same pattern as the control scheme: 1 selects offline, and any other value selects radio
        // and stores 2. Both buttons must be found before this call.
        if (PPC.GetInt("Select music") == 1)
            musicOffline();
        else
            musicRadio();


        musicSlider = item.Find("MusicSlider").GetComponent<Slider>();
        effectsSlider = item.Find("EffectsSlider").GetComponent<Slider>();
        // Slider.value clamps to the slider's own min and max, so an out-of-range stored float is
        // shown clamped but stays stored as it was.
        musicSlider.value = PPC.GetFloat("Music volume");
        effectsSlider.value = PPC.GetFloat("Effect volume");
        minMusic = item.Find("MusicMin");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { minMusicClick(); });
        minMusic.GetComponent<EventTrigger>().triggers.Add(entry);
        minEffect = item.Find("EffectsMin");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { minEffectClick(); });
        minEffect.GetComponent<EventTrigger>().triggers.Add(entry);
        maxMusic = item.Find("MusicMax");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { maxMusicClick(); });
        maxMusic.GetComponent<EventTrigger>().triggers.Add(entry);
        maxEffect = item.Find("EffectsMax");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { maxEffectClick(); });
        maxEffect.GetComponent<EventTrigger>().triggers.Add(entry);

        codeBox = item.Find("CodeBox");
        submit = codeBox.Find("SubmitCode");
        code = codeBox.Find("InputField").GetComponent<InputField>();
        result = codeBox.Find("Result").GetComponent<Text>();
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { SubmitCode(); });
        submit.GetComponent<EventTrigger>().triggers.Add(entry);


        #region Version 2.0
        title = item.Find("Title");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { SetCodeBox(); });
        title.GetComponent<EventTrigger>().triggers.Add(entry);

        // Fills the hidden code panel with diagnostics. systemMemorySize is reported in megabytes,
        // and the token is whatever string PPC holds under that key.
        codeBox.Find("DeviceModel").GetComponent<Text>().text = "Device Model: " + SystemInfo.deviceModel;
        codeBox.Find("OperatingSystem").GetComponent<Text>().text = "Operating System: " + SystemInfo.operatingSystem;
        codeBox.Find("PushToken").GetComponent<Text>().text = "Push Token: " + PPC.GetString("Firebase Token");
        codeBox.Find("MemoryLog").GetComponent<Text>().text = "Memory left: " + SystemInfo.systemMemorySize;
        codeBox.Find("PhotonVersion").GetComponent<Text>().text = "Photon v1.3";

        // These PointerClick listeners go to the same back and credits objects that already have
        // press and release listeners, so both sets run. Navigation goes through the
        // ControllScenes component on this object's grandparent.
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { transform.parent.parent.GetComponent<ControllScenes>().back(); });
        back.GetComponent<EventTrigger>().triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { transform.parent.parent.GetComponent<ControllScenes>().goCredits(); });
        credits.GetComponent<EventTrigger>().triggers.Add(entry);
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => { openPP(); });
        privacyPolicy.GetComponent<EventTrigger>().triggers.Add(entry);
        #endregion
    }
    #region Version 2.0
    /// <summary>
    /// Runs on pointer release. backDown runs on pointer exit and shows the same child again, so
    /// together they switch the button's pressed look.
    /// </summary>
    void backUp()
    {
        back.GetChild(0).gameObject.SetActive(false);
    }
    void backDown()
    {
        back.GetChild(0).gameObject.SetActive(true);
    }
    #endregion
    /// <summary>
    /// Same release and exit pattern as the back button, but with no press handler.
    /// </summary>
    void creditsUp()
    {
        credits.GetChild(0).gameObject.SetActive(false);
    }
    void creditsDown()
    {
        credits.GetChild(0).gameObject.SetActive(true);
    }
    #region Version 2.0
    /// <summary>
    /// Uses child 1 rather than child 0: exit shows it and release hides it.
    /// </summary>
    void ppDown()
    {
        privacyPolicy.GetChild(1).gameObject.SetActive(true);
    }
    void ppUp()
    {
        privacyPolicy.GetChild(1).gameObject.SetActive(false);
    }
    /// <summary>
    /// Opens the privacy page through Application.OpenURL on the PointerClick listener added at the
    /// end of Start.
    /// </summary>
    void openPP()
    {
        Application.OpenURL("https://mixtape-app.example/privacy-policy.html");
    }
        #endregion
    /// <summary>
    /// Stores 1 and marks only this button. Start reads the same key to restore the choice.
    /// </summary>
    void controllButtonClick()
    {
        PPC.SetInt("Controll", 1);
        controllButton.GetChild(0).gameObject.SetActive(true);
        controllAccelerometer.GetChild(0).gameObject.SetActive(false);
    }
    void controllAccelerometerClick()
    {
        PPC.SetInt("Controll", 2);
        controllButton.GetChild(0).gameObject.SetActive(false);
        controllAccelerometer.GetChild(0).gameObject.SetActive(true);
    }
    /// <summary>
    /// Every quality button follows the same order. WaitApplyGraphic is started while stopSpam is still
    /// false, because the coroutine runs up to its first yield straight away and checks the flag
    /// then. If stopSpam were set first, the new level would never be applied. The argument runs
    /// opposite to the UI: 4 is Low and 1 is Ultra.
    /// </summary>
    void graphicsLowClick()
    {
        if (!stopSpam)
        {
            loadingCircle.gameObject.SetActive(true);
            // WaitABit hides the circle at 1.5 s and Spam clears the flag at 2 s, so input stays
            // blocked for half a second after the circle is gone.
            StartCoroutine(WaitABit());
            StartCoroutine(WaitApplyGraphic(4));
            stopSpam = true;
            StartCoroutine(Spam());
        }
    }
    void graphicsMediumClick()
    {
        if (!stopSpam)
        {
            loadingCircle.gameObject.SetActive(true);
            StartCoroutine(WaitABit());
            StartCoroutine(WaitApplyGraphic(3));
            stopSpam = true;
            StartCoroutine(Spam());
        }
    }
    void graphicsHighClick()
    {
        if (!stopSpam)
        {
            loadingCircle.gameObject.SetActive(true);
            StartCoroutine(WaitABit());
            StartCoroutine(WaitApplyGraphic(2));
            stopSpam = true;
            StartCoroutine(Spam());
        }
    }
    void graphicsUltraClick()
    {
        if (!stopSpam)
        {
            // Ultra also opens the confirmation panel at once. The level is still applied after
            // 0.5 s, whether or not the panel has been closed.
            ultraWarning.gameObject.SetActive(true);
            loadingCircle.gameObject.SetActive(true);
            StartCoroutine(WaitABit());
            StartCoroutine(WaitApplyGraphic(1));
            stopSpam = true;
            StartCoroutine(Spam());
        }
    }
    void graphicsUltraWarningClose()
    {
        ultraWarning.gameObject.SetActive(false);
    }
    /// <summary>
    /// Public, unlike the other handlers, though Start also wires both of them to the close
    /// button's release and press.
    /// </summary>
    public void ultraWarningCloseClickUp()
    {
        ultraWarning.GetChild(4).GetChild(0).gameObject.SetActive(false);
    }
    public void ultraWarningCloseClickDown()
    {
        ultraWarning.GetChild(4).GetChild(0).gameObject.SetActive(true);
    }
    void musicOffline()
    {
        // Stores 1 and marks offline. musicRadio stores 2, the value Start treats as "not 1".
        PPC.SetInt("Select music", 1);
        offline.GetChild(0).gameObject.SetActive(true);
        radio.GetChild(0).gameObject.SetActive(false);
    }
    void musicRadio()
    {
        PPC.SetInt("Select music", 2);
        offline.GetChild(0).gameObject.SetActive(false);
        radio.GetChild(0).gameObject.SetActive(true);
    }
    public void SubmitSliderMusicSetting()
    {
        // Stores only the raw slider value. The effects setter below also stores a cubed copy.
        PPC.SetFloat("Music volume", musicSlider.value);
    }
    /// <summary>
    /// Raises value to the power times; for example Scale(0.5f, 3) gives 0.125. Math.Pow works in
    /// double, so the result is cast back to float.
    /// </summary>
    float Scale(float value, int times)
    {
        return (float)Math.Pow(value, times);
    }
    public void SubmitSliderEffectSetting()
    {
        PPC.SetFloat("Effect volume", effectsSlider.value);
        // Stores the raw value and its cube under two separate keys. A halfway slider (0.5) stores
        // 0.125, about an eighth, so volume falls off quickly toward the low end. The static
        // VolumeChanged flag is raised after both writes.
        PPC.SetFloat("EffectVolume", Scale(effectsSlider.value, 3));
        SetEffectVolumeVariables.VolumeChanged = true;
    }
    void minMusicClick()
    {
        // The minimum is 0.01 rather than 0. Assigning slider.value raises onValueChanged when the
        // value changes, so any listener attached to the slider in the editor also runs.
        PPC.SetFloat("Music volume", 0.01f);
        musicSlider.value = 0.01f;
    }
    void minEffectClick()
    {
        // Writes only the raw "Effect volume" key. The cubed "EffectVolume" key and the
        // VolumeChanged flag change only through SubmitSliderEffectSetting.
        PPC.SetFloat("Effect volume", 0.01f);
        effectsSlider.value = 0.01f;
    }
    void maxMusicClick()
    {
        PPC.SetFloat("Music volume", 1f);
        musicSlider.value = 1f;
    }
    void maxEffectClick()
    {
        PPC.SetFloat("Effect volume", 1f);
        effectsSlider.value = 1f;
    }

    IEnumerator WaitABit()
    {
        // Hides the loading circle 1.5 s after a quality click.
        yield return new WaitForSeconds(1.5f);
        loadingCircle.gameObject.SetActive(false);
    }

    IEnumerator Spam()
    {
        // Clears the flag 2 s after the click, which lets the quality buttons respond again.
        yield return new WaitForSeconds(2f);
        stopSpam = false;

    }

    IEnumerator WaitApplyGraphic(int i)
    {
        // The flag is checked once, before the wait. A run that passes this check applies its
        // level after 0.5 s whatever the flag is by then.
        if (!stopSpam)
        {
            yield return new WaitForSeconds(0.5f);
            // Lower i means higher quality. The quality index is 4 - i, the frame-rate target is
            // 70 - 10*i and the texture limit is i - 1. For example, i = 3 (Medium) gives level 1,
            // 40 fps and masterTextureLimit 2, so textures load at a quarter of full resolution.
            switch (i)
            {
                case 1:
                    Application.targetFrameRate = 60;
                    PPC.SetInt("Graphic", 1);
                    QualitySettings.SetQualityLevel(3);
                    QualitySettings.masterTextureLimit = 0;
                    // vSyncCount is 0 in every case because Unity ignores targetFrameRate while
                    // vSync is on, on platforms that honour vSync.
                    QualitySettings.vSyncCount = 0;
                    break;
                case 2:
                    Application.targetFrameRate = 50;
                    PPC.SetInt("Graphic", 2);
                    QualitySettings.SetQualityLevel(2);
                    QualitySettings.masterTextureLimit = 1;
                    QualitySettings.vSyncCount = 0;
                    break;
                case 3:
                    Application.targetFrameRate = 40;
                    PPC.SetInt("Graphic", 3);
                    QualitySettings.SetQualityLevel(1);
                    QualitySettings.masterTextureLimit = 2;
                    QualitySettings.vSyncCount = 0;
                    break;
                case 4:
                    Application.targetFrameRate = 30;
                    PPC.SetInt("Graphic", 4);
                    QualitySettings.SetQualityLevel(0);
                    QualitySettings.masterTextureLimit = 3;
                    QualitySettings.vSyncCount = 0;
                    break;
            }

            // The indicator moves only after the level is stored and applied, half a second after
            // the click.
            SetButtonSelected(i);
        }
    }

    void SetButtonSelected(int i)
    {
        // Each case turns on exactly one of the four indicators and turns off the other three. A
        // value outside 1 to 4 leaves all of them unchanged.
        switch (i)
        {
            case 1:
                low.GetChild(0).gameObject.SetActive(false);
                medium.GetChild(0).gameObject.SetActive(false);
                high.GetChild(0).gameObject.SetActive(false);
                ultra.GetChild(0).gameObject.SetActive(true);
                break;
            case 2:
                low.GetChild(0).gameObject.SetActive(false);
                medium.GetChild(0).gameObject.SetActive(false);
                high.GetChild(0).gameObject.SetActive(true);
                ultra.GetChild(0).gameObject.SetActive(false);
                break;
            case 3:
                low.GetChild(0).gameObject.SetActive(false);
                medium.GetChild(0).gameObject.SetActive(true);
                high.GetChild(0).gameObject.SetActive(false);
                ultra.GetChild(0).gameObject.SetActive(false);
                break;
            case 4:
                low.GetChild(0).gameObject.SetActive(true);
                medium.GetChild(0).gameObject.SetActive(false);
                high.GetChild(0).gameObject.SetActive(false);
                ultra.GetChild(0).gameObject.SetActive(false);
                break;
        }
    }

    #region cheats
    void SubmitCode()
    {
        // Compares against DateTime.Today, the local date with no time part.
        DateTime StopDate = new DateTime(2018, 5, 11);//Last day to put code in singular player modus

        if (DateTime.Today < StopDate)
        {
            // Codes are matched exactly and case-sensitively. Before the cut-off, text that
            // matches no branch leaves the result label unchanged.
            if (code.text.Equals("MoneyForever"))
            {
                //Add $9999 to player
                PPC.SetInt("Cash", PPC.GetInt("Cash") + 9999);
                result.text = "Cash = $" + PPC.GetInt("Cash");

            }
            else if (code.text.Equals("MoneyGone"))
            {
                //Cash is 0
                PPC.SetInt("Cash", 0);
                result.text = "Cash = $" + PPC.GetInt("Cash");
            }
            else if (code.text.Equals("Chiraq"))
            {
                //Unlock all Chicago races
                for (int i = 1; i < 7; i++)
                {
                    // Gives stages 1 to 6 of the city a star value of 2. The lock codes below
                    // write 0 to the same six stages.
                    PPC.SetStars("Chicago", i, 2);
                }
                result.text = "Unlock all Chicago races";
            }
            else if (code.text.Equals("NY"))
            {
                //Unlock all New York races
                for (int i = 1; i < 7; i++)
                {
                    PPC.SetStars("NewYork", i, 2);
                }
                result.text = "Unlock all New York races";
            }
            else if (code.text.Equals("NoMoreArtists"))
            {
                //Locks all artists
                for (int i = 1; i < 40; i++)
                {
                    // Covers indexes 1 to 39 but skips 1 and 5, so those two artists keep their
                    // current state.
                    if (i != 1 && i != 5)
                    {
                        PPC.SetArtist(i, 0);
                    }
                }
                result.text = "Locked artists";
            }
            else if (code.text.Equals("NoMoreCars"))
            {
                //Locks all cars
                for (int i = 1; i < 40; i++)
                {
                    // Covers indexes 1 to 39 but skips 1, so the first car keeps its current
                    // state.
                    if (i != 1)
                    {
                        PPC.SetCar(i, 0);
                    }
                }
                result.text = "Locked cars";
            }

            else if (code.text.Equals("LockChicagoNow"))
            {
                //Locks Chicago
                for (int i = 1; i < 7; i++)
                {
                    PPC.SetStars("Chicago", i, 0);
                }
                result.text = "Lock Chicago";
            }
            else if (code.text.Equals("LockNewYorkNow"))
            {
                //Lock newyork
                for (int i = 1; i < 7; i++)
                {
                    PPC.SetStars("NewYork", i, 0);
                }
                result.text = "Lock New York";
            }
            else if (code.text.Equals("BigCap"))
            {
                //Everything backto default and locked. Not for players
                for (int i = 1; i < 7; i++)
                {
                    PPC.SetStars("NewYork", i, 0);
                    PPC.SetStars("Chicago", i, 0);
                }
                for (int i = 1; i < 40; i++)
                    if (i != 1)
                    {
                        PPC.SetCar(i, 0);
                    }
                for (int i = 1; i < 40; i++)
                    if (i != 1 && i != 5)
                    {
                        PPC.SetArtist(i, 0);
                    }
                for (int i = 1; i < 40; i++)
                {
                    PPC.SetRentedArtist(i, 0);
                }
                for (int i = 1; i < 40; i++)
                {
                    PPC.SetRentedCar(i, 0);
                }

                // After the per-item loops, resets the star totals, the cash and the two start
                // flags to 0.
                PPC.SetInt("ChicagoStar", 0);
                PPC.SetInt("NewYorkStar", 0);
                PPC.SetInt("Cash", 0);
                PPC.SetInt("Started", 0);
                PPC.SetInt("First Time", 0);
                result.text = "Lock All Things";
            }
            else if (code.text.Equals("Houston"))
            {
                // Each single-unlock code sets one artist index to 1 and shows that artist's
                // label. Index 1 and index 5 have no code here.
                PPC.SetArtist(9, 1);
                result.text = "TRAE THA TRUTH Unlock";
            }
            else if (code.text.Equals("AB"))
            {
                PPC.SetArtist(2, 1);
                result.text = "ADRIEN BRONER Unlock";
            }
            else if (code.text.Equals("Detroit"))
            {
                PPC.SetArtist(3, 1);
                result.text = "TEE GRIZZLEY Unlock";
            }
            else if (code.text.Equals("Funny"))
            {
                PPC.SetArtist(4, 1);
                result.text = "DOOLEY FUNNY Unlock";
            }
            else if (code.text.Equals("OTF"))
            {
                PPC.SetArtist(6, 1);
                result.text = "HYPNO CARLITO Unlock";

            }
            else if (code.text.Equals("Chop"))
            {
                PPC.SetArtist(7, 1);
                result.text = "DJ CHOPSQUAD Unlock";

            }
            else if (code.text.Equals("RIP"))
            {
                PPC.SetArtist(8, 1);
                result.text = "FREDO SANTANA Unlock";
            }
        }
        else if (DateTime.Today > StopDate)
        {
            // Shown for any code once the cut-off day has passed, without checking the text.
            result.text = "Code expired";
        }
        else
        {
            result.text = "Wrong code";
        }
    }
    #endregion
    #region Version 2.0

    void SetCodeBox()
    {
        // Every tenth title tap hides the credits button and toggles the code panel. Taps 1 to 9
        // do nothing, and the count then starts again. Nothing in this script shows credits again.
        click++;
        if (click >= 10)
        {
            credits.gameObject.SetActive(false);
            click = 0;
            codeBox.gameObject.SetActive(!codeBox.gameObject.activeSelf);
        }
    }

    void backClick()
    {
        // Runs on pointer press, so the panel is already closed when the click listener navigates
        // back.
        codeBox.gameObject.SetActive(false);

    }
    #endregion

}
