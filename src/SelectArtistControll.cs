/*
 * Drives an artist selection screen where the camera slides 20 units along x per artist, and the
 * name, buy and rent prices and cash shown follow the current 1-based artistId. Buying or renting
 * spends the saved cash through PPC. Start trims the parallel per-artist lists down to the
 * available artists, wires every button and pointer trigger, and restores the saved selection.
 * rightAction and leftAction, fired by buttons or by swipes in Update, start a camera tween and
 * refresh the UI through setArtistName, setRentValue, checkBloked and checkDirectionButton. A move
 * must finish in Update before another move or a selection is accepted, because both check
 * leftCommand and rightCommand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectArtistControll : MonoBehaviour
{
    /// <summary>
    /// Camera tween speed in world units per second; at 50, a 20-unit step takes 0.4 seconds.
    /// </summary>
    float controllSensitivity = 50f;

    /// <summary>
    /// Number of artists left after checkEligibleArtists, and the upper bound for artistId.
    /// </summary>
    private int artistsCount;

    /// <summary>
    /// Current x and target x of a leftward camera tween; leftCommand stays true until Update
    /// reaches leftEnd.
    /// </summary>
    private float leftStart { get; set; }
    private float leftEnd { get; set; }
    private bool leftCommand { get; set; }

    /// <summary>
    /// Current x and target x of a rightward camera tween; rightCommand stays true until Update
    /// reaches rightEnd.
    /// </summary>
    private float rightStart { get; set; }
    private float rightEnd { get; set; }
    private bool rightCommand { get; set; }

    private Transform[] cars { get; set; }
    private Camera camera;
    private Transform buy;
    private Transform rent;

    private Button rightBtn;
    private Button leftBtn;
    private Button selectBtn;

    private Text artistNameText;
    private Text artistValue;
    private Text artistRentValue;
    private Text cashText;
    private Transform seal;

    /// <summary>
    /// 1-based position in the filtered lists, so every list lookup uses artistId - 1.
    /// </summary>
    private int artistId { get; set; }
    private int customId { get; set; }

    /// <summary>
    /// Local copy of the stored "Cash" value; buyButton and rentButton change both by the same
    /// amount.
    /// </summary>
    private int cash { get; set; }

    public Transform sidesSound;
    public Transform negativeSound;

    /// <summary>
    /// Parallel lists indexed by artist position. checkEligibleArtists removes the same index from
    /// each, so they must keep matching lengths and order. A true artistBlock entry makes setBlock
    /// show the price buttons and darken the artist.
    /// </summary>
    public List<bool> artistBlock = new List<bool>();
    public List<bool> artistPremium = new List<bool>();
    public List<int> artistValues = new List<int>();
    public List<int> artistRentValues = new List<int>();
    public List<string> artistName = new List<string>();
    public List<Texture> artistTexture = new List<Texture>();
    /// <summary>
    /// Filled in Start from the children of LightAndAudience, one per artist, in the same order as
    /// the other lists.
    /// </summary>
    private List<Transform> artistEffects = new List<Transform>();
    public List<Material> artistShaders = new List<Material>();

    /// <summary>
    /// Indexed by the unfiltered artist slot. False entries are removed from the lists in Start,
    /// and the moves read this array to choose a 20 or 40 unit step.
    /// </summary>
    public bool[] artistsAvailable;

    /// <summary>
    /// Applied to every artist material at start, and to locked artists with their texture cleared.
    /// </summary>
    public Shader BlackLight;
    private Transform back;
    private Transform select;

    private Transform imageSelect;
    private Transform imageBlock;

    private Transform left;
    private Transform right;

    private Transform alert;

    private string[][] customNames;

    private Transform buyPremium;

    void Start()
    {
        // Every material starts dark; checkBloked later lights the artist in view when it is
        // owned, rented or not blocked.
        for (int i = 0; i < artistShaders.Count; ++i)
        {
            artistShaders[i].shader = BlackLight;
        }

        Transform canvas = transform.parent.Find("CanvasArtistSelection").Find("Component");

        camera = transform.parent.Find("CameraArtistSelection").GetComponent<Camera>();
        buy = canvas.Find("Buy");
        buyPremium = canvas.Find("BuyPremium");
        Destroy(buyPremium.gameObject);
        rent = canvas.Find("Rent");
        seal = canvas.Find("Seal");

        rightBtn = canvas.Find("Right").GetComponent<Button>();
        rightBtn.onClick.AddListener(delegate { rightAction(); });
        leftBtn = canvas.Find("Left").GetComponent<Button>();
        leftBtn.onClick.AddListener(delegate { leftAction(); });
        selectBtn = canvas.Find("Select").GetComponent<Button>();
        selectBtn.onClick.AddListener(delegate { selectArtist(); });

        artistNameText = canvas.Find("ArtistNameText").GetComponent<Text>();
        artistValue = canvas.Find("Buy").Find("Lock").Find("ArtistValueText").GetComponent<Text>();
        artistRentValue = canvas.Find("Rent").Find("Lock").Find("ArtistValueText").GetComponent<Text>();
        cashText = canvas.Find("CashText").GetComponent<Text>();

        alert = canvas.Find("Alert");

        // Effects must be gathered before checkEligibleArtists, which removes entries from
        // artistEffects by index.
        for (int i = 0; i < transform.Find("LightAndAudience").childCount; ++i)
        {
            artistEffects.Add(transform.Find("LightAndAudience").GetChild(i));
        }

        // Must run before any artistId lookup, so that indexes refer to the filtered lists and
        // artistsCount is set.
        checkEligibleArtists();

        // Canvas children 5 and 10 are reached by index, so reordering the canvas hierarchy
        // changes which objects call ControllScenes back and selectArtist.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => {
            transform.parent.parent.GetComponent<ControllScenes>().back();
        });
        canvas.GetChild(5).GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        entry.callback.AddListener((eventData) => {
            transform.parent.parent.GetComponent<ControllScenes>().selectArtist();
        });
        canvas.GetChild(10).GetComponent<EventTrigger>().triggers.Add(entry);

        // Each pressable element gets a PointerDown and PointerUp pair that shows and hides a
        // highlight child while it is held.
        back = canvas.Find("Back");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { backClickDown(); });
        back.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { backClickUp(); });
        back.GetComponent<EventTrigger>().triggers.Add(entry);

        select = canvas.Find("Select");

        imageSelect = canvas.Find("ImageSelect");
        imageBlock = canvas.Find("ImageBlock");

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { selectClickDown(); });
        select.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { selectClickUp(); });
        select.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { blockClickDown(); });
        buy.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { blockClickUp(); });
        buy.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { rentClickDown(); });
        rent.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { rentClickUp(); });
        rent.GetComponent<EventTrigger>().triggers.Add(entry);

        left = canvas.Find("Left");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { leftClickDown(); });
        left.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { leftClickUp(); });
        left.GetComponent<EventTrigger>().triggers.Add(entry);
        right = canvas.Find("Right");
        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { rightClickDown(); });
        right.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { rightClickUp(); });
        right.GetComponent<EventTrigger>().triggers.Add(entry);

        leftCommand = false;

        customId = 0;
        // A negative stored balance is clamped to zero and written back.
        cash = PPC.GetInt("Cash");
        if(cash < 0)
        {
            cash = 0;
            PPC.SetInt("Cash", cash);
        }
        // N0 groups thousands with the current culture's separator; replacing periods with commas
        // makes 1500000 read $1,500,000 even where the culture writes 1.500.000.
        cashText.text = "$" + string.Format("{0:N0}", cash).Replace(".", ",");
        // The saved selection is 1-based; zero or a missing value falls back to the first artist.
        artistId = PPC.GetInt("Selected Artist");
        if (artistId < 1)
        {
            artistId = 1;
        }
        artistValue.text = "Buy $" + string.Format("{0:N0}", artistValues[artistId - 1]).Replace(".", ",");
        artistRentValue.text = "Rent $" + string.Format("{0:N0}", artistRentValues[artistId - 1]).Replace(".", ",");
        setRentValue();
        setArtistName();

        checkBloked();
        checkDirectionButton();

        // Unlocks achievements again for every artist already owned, counting over the full artist
        // total rather than the filtered list.
        for(int i = 1; i <= RacesConstantsScript.TOTALARTISTNUMBER; ++i)
          if(PPC.GetArtist(i) == 1)
            checkBoughtArtists(i);

	    // Places the camera on the selected artist without a tween: artistId 3 gives x = 422.41 +
	    // 60 = 482.41.
	    camera.transform.position = new Vector3(422.41f + (20 * artistId), camera.transform.position.y, camera.transform.position.z);
    }

    void checkEligibleArtists()
    {
        // Walks from the end so RemoveAt does not shift indexes still to be visited. Each
        // unavailable slot is dropped from all parallel lists, and its objects under children 2
        // and 0 are destroyed. Destroy takes effect at frame end, so child indexes stay stable
        // within the loop.
        for (int i = artistsAvailable.Length - 1; i >= 0; --i)
	    {
            if(!artistsAvailable[i])
	        {
                artistBlock.RemoveAt(i);
                artistPremium.RemoveAt(i);
                artistValues.RemoveAt(i);
                artistRentValues.RemoveAt(i);
                artistName.RemoveAt(i);
                artistEffects.RemoveAt(i);
                artistTexture.RemoveAt(i);
                artistShaders.RemoveAt(i);
                Destroy(transform.GetChild(2).GetChild(i).gameObject);
                Destroy(transform.GetChild(0).GetChild(i).gameObject);
            }
	    }
        artistsCount = artistBlock.Count;
    }

    // Update is called once per frame
    void Update()
    {
        // Only one tween advances per frame, and leftward takes precedence. The camera moves by
        // speed times frame time, for example 0.8 units at 50 and 0.016 seconds. It is snapped
        // onto the target once it reaches or passes it, so no overshoot remains.
        if (leftCommand)
        {
            leftStart -= Time.deltaTime * controllSensitivity;
            camera.transform.position = new Vector3(leftStart, camera.transform.position.y, camera.transform.position.z);
	    if(leftStart <= leftEnd)
	    {
		leftCommand = false;
		camera.transform.position = new Vector3(leftEnd, camera.transform.position.y, camera.transform.position.z);
	    }
        }
	else
            if (rightCommand)
            {
                rightStart += Time.deltaTime * controllSensitivity;
                camera.transform.position = new Vector3(rightStart, camera.transform.position.y, camera.transform.position.z);
                if (rightStart >= rightEnd)
                {
                    rightCommand = false;
                    camera.transform.position = new Vector3(rightEnd, camera.transform.position.y, camera.transform.position.z);
                }
            }

        // A leftward swipe shows the next artist and a rightward swipe the previous one; both
        // actions ignore the swipe while a tween runs.
        if(SwipeManager.IsSwipingLeft())
            rightAction();
        if (SwipeManager.IsSwipingRight())
            leftAction();
    }

    /// <summary>
    /// Moves to the next artist when not on the last one and no tween is active. artistsAvailable
    /// is read at index artistId in the unfiltered array, while artistId itself counts filtered
    /// artists. A false entry gives a 40-unit move, otherwise 20. For example, from artistId 2,
    /// artistsAvailable[2] false sets rightEnd = x + 40. The UI switches to the new artist at once,
    /// while the camera is still moving.
    /// </summary>
    public void rightAction()
    {
        if (artistId >= 1 && leftCommand == false && rightCommand == false && artistId < artistsCount)
        {
            rightCommand = true;
            rightStart = camera.transform.position.x;
            if (!artistsAvailable[artistId])
	        {
                rightEnd = camera.transform.position.x + 40f;
	        }
	    else
	    {
            rightEnd = camera.transform.position.x + 20f;
            }
            artistId++;
            setArtistName();
            artistValue.text = "Buy $" + string.Format("{0:N0}", artistValues[artistId - 1]).Replace(".", ",");
            artistRentValue.text = "Rent $" + string.Format("{0:N0}", artistRentValues[artistId - 1]).Replace(".", ",");
            setRentValue();
            cashText.text = "$" + string.Format("{0:N0}", cash).Replace(".", ",");
            checkBloked();
            checkDirectionButton();
            Instantiate(sidesSound, this.transform.position, this.transform.rotation);
        }
    }

    /// <summary>
    /// Mirror of rightAction for the previous artist, allowed while artistId is above 1. It reads
    /// artistsAvailable at artistId - 1 to pick a 40 or 20 unit step back.
    /// </summary>
    public void leftAction()
    {
        if (artistId <= artistsCount && leftCommand == false && rightCommand == false && artistId > 1)
        {
            leftCommand = true;
            leftStart = camera.transform.position.x;
            if (!artistsAvailable[artistId - 1])
	        {
            leftEnd = camera.transform.position.x - 40f;
	        }
	    else
	    {
            leftEnd = camera.transform.position.x - 20f;
            }
            artistId--;
            setArtistName();
            artistValue.text = "Buy $" + string.Format("{0:N0}", artistValues[artistId - 1]).Replace(".", ",");
            artistRentValue.text = "Rent $" + string.Format("{0:N0}", artistRentValues[artistId - 1]).Replace(".", ",");
            setRentValue();
            cashText.text = "$" + string.Format("{0:N0}", cash).Replace(".", ",");
            checkBloked();
            checkDirectionButton();
            Instantiate(sidesSound, this.transform.position, this.transform.rotation);
        }
    }

    /// <summary>
    /// Ignored during a tween, so the selection is stored only once the camera has settled.
    /// </summary>
    public void selectArtist()
    {
        if (!leftCommand && !rightCommand)
        {
            PPC.SetInt("Selected Artist", artistId);
        }
    }

    /// <summary>
    /// Feedback for tapping a locked artist: both price buttons shake, and in game mode 2 the alert
    /// panel opens until closeAlert hides it.
    /// </summary>
    public void selectBlock() {
        rent.GetComponent<PlayShakeScript>().onClick();
        buy.GetComponent<PlayShakeScript>().onClick();
        if (PPC.GetInt("Game Mode") == 2)
        {
            alert.gameObject.SetActive(true);
        }
    }

    public void closeAlert() {
        alert.gameObject.SetActive(false);
    }

    /// <summary>
    /// Buys the current artist if cash covers its price. Stored and local cash drop by the same
    /// amount, ownership is stored as 1, and the screen is refreshed. Data is then saved through
    /// GPGManagerScript and the matching achievement is unlocked. With too little cash, a negative
    /// sound plays, the cash text shakes and nothing is spent.
    /// </summary>
    public void buyButton() {
        if(cash >= artistValues[artistId - 1]) {
            PPC.SetInt("Cash", cash - artistValues[artistId - 1]);
            cash -= artistValues[artistId - 1];
            PPC.SetArtist(artistId, 1);
            artistValue.text = "Buy $" + string.Format("{0:N0}", artistValues[artistId - 1]).Replace(".", ",");
            cashText.text = "$" + string.Format("{0:N0}", cash).Replace(".", ",");
            setRentValue();
            checkBloked();
            checkDirectionButton();
            Instantiate(sidesSound, this.transform.position, this.transform.rotation);
            GPGManagerScript.Instance.SaveData();
            checkBoughtArtists(artistId);
        }
        else {
            Instantiate(negativeSound, this.transform.position, this.transform.rotation);
            cashText.transform.GetComponent<PlayShakeScript>().onClick();
        }
    }

    public void rentButton() {
        if(cash >= artistRentValues[artistId - 1]) {
            PPC.SetInt("Cash", cash - artistRentValues[artistId - 1]);
            cash -= artistRentValues[artistId - 1];
            // Each rental adds three races to the artist's remaining count; in game mode 2, two
            // rentals are needed to reach the six that getRentAvaiable requires.
            PPC.SetRentedArtist(artistId, PPC.GetRentedArtist(artistId) + 3);
            setRentValue();
            cashText.text = "$" + string.Format("{0:N0}", cash).Replace(".", ",");
            checkBloked();
            checkDirectionButton();
            Instantiate(sidesSound, this.transform.position, this.transform.rotation);
            GPGManagerScript.Instance.SaveData();
        }
        else {
            Instantiate(negativeSound, this.transform.position, this.transform.rotation);
            cashText.transform.GetComponent<PlayShakeScript>().onClick();
        }
    }

    /// <summary>
    /// Decides how the current artist looks. An active rent lights it and shows the Select image,
    /// with Buy and Rent still offered unless it is owned. An owned artist is lit with no price
    /// buttons. Otherwise artistBlock chooses through setBlock between locked (dark, with price
    /// buttons) and free (lit, without them), and the Select and Block images follow that flag.
    /// </summary>
    public void checkBloked()
    {
        if(getRentAvaiable()) {
            buy.gameObject.SetActive(true);
            rent.gameObject.SetActive(true);
            artistEffects[artistId - 1].gameObject.SetActive(true);
            artistShaders[artistId - 1].shader = Shader.Find("Mobile/Diffuse");
            artistShaders[artistId - 1].mainTexture = artistTexture[artistId - 1];

            imageSelect.gameObject.SetActive(true);
            imageBlock.gameObject.SetActive(false);

            if (getAvailableArtist())
            {
                buy.gameObject.SetActive(false);
                rent.gameObject.SetActive(false);
            }
        } else {
            if (getAvailableArtist())
            {
                buy.gameObject.SetActive(false);
                rent.gameObject.SetActive(false);
                artistEffects[artistId - 1].gameObject.SetActive(true);
                artistShaders[artistId - 1].shader = Shader.Find("Mobile/Diffuse");
                artistShaders[artistId - 1].mainTexture = artistTexture[artistId - 1];

                imageSelect.gameObject.SetActive(true);
                imageBlock.gameObject.SetActive(false);
            }
            else
            {
                setBlock(artistBlock[artistId - 1]);
                imageSelect.gameObject.SetActive(!artistBlock[artistId - 1]);
                imageBlock.gameObject.SetActive(artistBlock[artistId - 1]);
            }
        }
    }

    /// <summary>
    /// The parameter hides the list of the same name. True shows Buy and Rent, switches the effects
    /// off and makes the material dark with no texture; false does the reverse using the artist's
    /// own texture.
    /// </summary>
    public void setBlock(bool artistBlock) {
        buy.gameObject.SetActive(artistBlock);
        rent.gameObject.SetActive(artistBlock);
        artistEffects[artistId - 1].gameObject.SetActive(!artistBlock);
        
        if (artistBlock)
        {
            artistShaders[artistId - 1].shader = BlackLight;
            artistShaders[artistId - 1].mainTexture = null;
        }
        else
        {
            artistShaders[artistId - 1].shader = Shader.Find("Mobile/Diffuse");
            artistShaders[artistId - 1].mainTexture = artistTexture[artistId - 1];
        }
    }

    /// <summary>
    /// Chooses what the seal shows. For an artist not owned, it shows the remaining rented races,
    /// using singular RACE at exactly one and hiding the seal at zero or less. For an owned artist,
    /// only its third child is shown. For example, 4 stored races read "4 RACES LEFT".
    /// </summary>
    public void setRentValue()
    {
        if (PPC.GetArtist(artistId) != 1)
        {
            if (PPC.GetRentedArtist(artistId) > 1)
            {
                seal.gameObject.SetActive(true);
                seal.GetChild(0).gameObject.SetActive(true);
                seal.GetChild(1).gameObject.SetActive(true);
                seal.GetChild(2).gameObject.SetActive(false);
                seal.GetChild(0).GetComponent<Text>().text = PPC.GetRentedArtist(artistId) + " RACES LEFT";
            } else if (PPC.GetRentedArtist(artistId) == 1) {
                seal.gameObject.SetActive(true);
                seal.GetChild(0).gameObject.SetActive(true);
                seal.GetChild(1).gameObject.SetActive(true);
                seal.GetChild(2).gameObject.SetActive(false);
                seal.GetChild(0).GetComponent<Text>().text = PPC.GetRentedArtist(artistId) + " RACE LEFT";
            } else {
                seal.gameObject.SetActive(false);
                seal.GetChild(0).gameObject.SetActive(false);
                seal.GetChild(1).gameObject.SetActive(false);
                seal.GetChild(2).gameObject.SetActive(false);
            }
        }
        else
        {
            seal.gameObject.SetActive(true);
            seal.GetChild(0).gameObject.SetActive(false);
            seal.GetChild(1).gameObject.SetActive(false);
            seal.GetChild(2).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// In game mode 2 a rent counts only from six remaining races; in other modes any positive
    /// count does. For example, 3 races after one rental pass in mode 1 but not in mode 2.
    /// </summary>
    public bool getRentAvaiable()
    {
        if (PPC.GetInt("Game Mode") == 2)
            return PPC.GetRentedArtist(artistId) >= 6;
        else
            return PPC.GetRentedArtist(artistId) > 0;
    }

    /// <summary>
    /// Hides the left arrow on the first artist and the right arrow on the last; with a single
    /// artist, both are hidden.
    /// </summary>
    public void checkDirectionButton()
    {
        leftBtn.gameObject.SetActive(artistId != 1);
        rightBtn.gameObject.SetActive(artistId != artistsCount);
    }

    /// <summary>
    /// Ownership is the stored value 1, the same value buyButton writes.
    /// </summary>
    public bool getAvailableArtist() {
        return PPC.GetArtist(artistId) == 1;
    }

    private void setArtistName()
    {
        artistNameText.text = artistName[artistId - 1];
    }

    /// <summary>
    /// Maps an artist number to its achievement; 1, 5 and numbers above 10 have no case and unlock
    /// nothing.
    /// </summary>
    private void checkBoughtArtists(int ID) {
        switch(ID) {
            case 2:
                unlockAchievement("artist_two", "ACHIEVEMENT_ID_ARTIST_2");
                break;
            case 3:
                unlockAchievement("artist_three", "ACHIEVEMENT_ID_ARTIST_3");
                break;
            case 4:
                unlockAchievement("artist_four", "ACHIEVEMENT_ID_ARTIST_4");
                break;
            case 6:
                unlockAchievement("artist_six", "ACHIEVEMENT_ID_ARTIST_6");
                break;
            case 7:
                unlockAchievement("artist_seven", "ACHIEVEMENT_ID_ARTIST_7");
                break;
            case 8:
                unlockAchievement("artist_eight", "ACHIEVEMENT_ID_ARTIST_8");
                break;
            case 9:
                unlockAchievement("artist_nine", "ACHIEVEMENT_ID_ARTIST_9");
                break;
            case 10: 
                unlockAchievement("artist_ten", "ACHIEVEMENT_ID_ARTIST_10");
                break;
        }
    }

    /// <summary>
    /// Forwards idGoogle to GPGManagerScript.
    /// </summary>
    private void unlockAchievement(string idIOS, string idGoogle) {                       
        GPGManagerScript.Instance.UnlockAchievement(idGoogle);
    }

    /// <summary>
    /// Press highlights: each PointerDown shows child 0 of Select, Back, Left or Right, and the
    /// matching PointerUp hides it again.
    /// </summary>
    private void selectClickDown() {
        select.GetChild(0).gameObject.SetActive(true);
    }

    private void selectClickUp() {
        select.GetChild(0).gameObject.SetActive(false);
    }

    private void backClickDown() {
        back.GetChild(0).gameObject.SetActive(true);
    }

    private void backClickUp() {
        back.GetChild(0).gameObject.SetActive(false);
    }

    private void leftClickDown() {
        left.GetChild(0).gameObject.SetActive(true);
    }

    private void leftClickUp() {
        left.GetChild(0).gameObject.SetActive(false);
    }

    private void rightClickDown() {
        right.GetChild(0).gameObject.SetActive(true);
    }

    private void rightClickUp() {
        right.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Buy and Rent keep their press highlight one level deeper, at child 1 of child 0.
    /// </summary>
    private void blockClickDown() {
        buy.GetChild(0).GetChild(1).gameObject.SetActive(true);
    }

    private void blockClickUp() {
        buy.GetChild(0).GetChild(1).gameObject.SetActive(false);
    }

    private void rentClickDown() {
        rent.GetChild(0).GetChild(1).gameObject.SetActive(true);
    }

    private void rentClickUp() {
        rent.GetChild(0).GetChild(1).gameObject.SetActive(false);
    }
}
