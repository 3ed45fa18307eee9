/*
 * Drives a single-player track-selection screen of six race cards under the "CanvasSinglePlayer" +
 * city canvas, which sits next to this object under the same parent. Start wires the Back and
 * Select buttons, writes each card's fixed name, distance and lap labels, then calls
 * logicProgress. logicProgress reads saved star counts through PPC, unlocks cards whose star
 * totals meet their thresholds, and fills in stars and record times. Each track's public method
 * runs on a card tap: the first tap highlights the card and stores its scene name under "Scene
 * Selection", and a second tap on the same card calls goDifficult. The six selected* flags carry
 * that tap state between calls, and at most one of them is true at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SinglePlayerBatonRougeControll : MonoBehaviour
{
    /// <summary>
    /// Used both to build the canvas name "CanvasSinglePlayer" + city for every lookup and as the
    /// city key passed to each PPC star and record call.
    /// </summary>
    private string city = "NewYork";

    private Transform[] step;
    private Transform[] stepBlock;
    private bool[] block;

    /// <summary>
    /// Cached once in Start and used only to write the fixed labels there; later writes, such as
    /// record times in setTime, look the Text up again by path.
    /// </summary>
    private Text raceName1;
    private Text raceName2;
    private Text raceName3;
    private Text raceName4;
    private Text raceName5;
    private Text raceName6;
    private Text distance1;
    private Text distance2;
    private Text distance3;
    private Text distance4;
    private Text distance5;
    private Text distance6;
    private Text laps1;
    private Text laps2;
    private Text laps3;
    private Text laps4;
    private Text laps5;
    private Text laps6;

    /// <summary>
    /// Hold the "Race Record" labels; setTime overwrites the placeholder for race 1 and for each
    /// unlocked race, and locked races keep the placeholder text.
    /// </summary>
    private Text raceRecord1;
    private Text raceRecord2;
    private Text raceRecord3;
    private Text raceRecord4;
    private Text raceRecord5;
    private Text raceRecord6;

    /// <summary>
    /// Remembers which card the last tap selected, so the next tap on that same card can confirm
    /// it. Each selection method sets exactly one flag true and the rest false, and unselectAll
    /// clears all six.
    /// </summary>
    private bool selectedBuilding = false;
    private bool selectedBuildingRev = false;
    private bool selectedCentralPark = false;
    private bool selectedCentralParkRev = false;
    private bool selectedBridge = false;
    private bool selectedBridgeRev = false;

    // Use this for initialization
    void Start()
    {
        // Find returns null for a missing child, so the chained lookups and
        // GetComponent<EventTrigger>() need this exact hierarchy and an EventTrigger on Back and
        // Select; otherwise Start stops with a NullReferenceException before the cards are filled.
        Transform back = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Back");

        // Entries are added to the existing triggers list, so any entries set up in the editor
        // stay. The same entry variable is reused by assigning a new Entry before each Add.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { backClickDown(); });
        back.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { backClickUp(); });
        back.GetComponent<EventTrigger>().triggers.Add(entry);

        // Select gets the same PointerDown and PointerUp wiring as Back, with its own handlers.
        Transform select = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Select");

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { selectClickDown(); });
        select.GetComponent<EventTrigger>().triggers.Add(entry);

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerUp;
        entry.callback.AddListener((eventData) => { selectClickUp(); });
        select.GetComponent<EventTrigger>().triggers.Add(entry);

        // Moves the scroll content back to its origin each time Start runs, so the list opens at
        // its first card.
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").localPosition = new Vector3(0, 0, 0);

        // Every card sits at Content/RaceN/Card, and its labels are the children RaceName,
        // Distance, Laps and RaceTime; setStar and setTime rebuild the same path from the race
        // number.
        raceName1 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").Find("Card")
                .Find("RaceName").GetComponent<Text>();
        raceName2 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").Find("Card")
               .Find("RaceName").GetComponent<Text>();
        raceName3 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").Find("Card")
               .Find("RaceName").GetComponent<Text>();
        raceName4 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").Find("Card")
               .Find("RaceName").GetComponent<Text>();
        raceName5 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").Find("Card")
               .Find("RaceName").GetComponent<Text>();
        raceName6 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").Find("Card")
               .Find("RaceName").GetComponent<Text>();
        distance1 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").Find("Card")
               .Find("Distance").GetComponent<Text>();
        distance2 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").Find("Card")
                .Find("Distance").GetComponent<Text>();
        distance3 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").Find("Card")
                .Find("Distance").GetComponent<Text>();
        distance4 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").Find("Card")
                .Find("Distance").GetComponent<Text>();
        distance5 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").Find("Card")
                .Find("Distance").GetComponent<Text>();
        distance6 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").Find("Card")
                .Find("Distance").GetComponent<Text>();
        laps1 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").Find("Card")
               .Find("Laps").GetComponent<Text>();
        laps2 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").Find("Card")
               .Find("Laps").GetComponent<Text>();
        laps3 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").Find("Card")
               .Find("Laps").GetComponent<Text>();
        laps4 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").Find("Card")
               .Find("Laps").GetComponent<Text>();
        laps5 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").Find("Card")
               .Find("Laps").GetComponent<Text>();
        laps6 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").Find("Card")
               .Find("Laps").GetComponent<Text>();

        // RaceTime is the child that setTime later writes, so these six references and setTime
        // point at the same Text objects.
        raceRecord1 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").Find("Card")
                .Find("RaceTime").GetComponent<Text>();
        raceRecord2 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").Find("Card")
                .Find("RaceTime").GetComponent<Text>();
        raceRecord3 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").Find("Card")
                .Find("RaceTime").GetComponent<Text>();
        raceRecord4 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").Find("Card")
                .Find("RaceTime").GetComponent<Text>();
        raceRecord5 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").Find("Card")
                .Find("RaceTime").GetComponent<Text>();
        raceRecord6 = transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").Find("Card")
                .Find("RaceTime").GetComponent<Text>();

        //First race
        raceName1.text = "Building";
        distance1.text = "Distance 1547m";
        laps1.text = "Laps 3";
        // This placeholder has a single minute digit, while setTime always writes at least two, so
        // a record of zero seconds shown by setTime reads "Race Record 00:00:000".
        raceRecord1.text = "Race Record 0:00:000";

        //Second race
        raceName2.text = "Central Park";
        distance2.text = "Distance 2218m";
        laps2.text = "Laps 3";
        raceRecord2.text = "Race Record 0:00:000";

        //Third race
        raceName3.text = "Bridge";
        distance3.text = "Distance 1867m";
        laps3.text = "Laps 4";
        raceRecord3.text = "Race Record 0:00:000";

        //Fourth race
        raceName4.text = "Building Rev";
        distance4.text = "Distance 1784m";
        laps4.text = "Laps 3";
        raceRecord4.text = "Race Record 0:00:000";

        //Fifth race
        raceName5.text = "Bridge Rev";
        distance5.text = "Distance 2415m";
        laps5.text = "Laps 4";
        raceRecord5.text = "Race Record 0:00:000";

        //Sixth race
        raceName6.text = "Central Park Rev";
        distance6.text = "Distance 2548m";
        laps6.text = "Laps 3";
        raceRecord6.text = "Race Record 0:00:000";

        entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerExit;
        // Leaving the screen is bound to PointerExit on Back and not to a click, so back() on the
        // ControllScenes of this object's grandparent runs when the pointer leaves the Back area.
        // That lookup differs from the GameObject.Find("Controll") used by the selection methods.
        entry.callback.AddListener((eventData) => { transform.parent.parent.GetComponent<ControllScenes>().back(); });
        back.GetComponent<EventTrigger>().triggers.Add(entry);

        // Unlocking runs after the cards are filled in. Each unlocked track's method re-highlights
        // its card and clears the other flags, so the last unlocked track ends up highlighted and
        // selected, and Building only while no other track is unlocked.
        selectedBuilding = true;
        // Must run after the labels are written, because setTime overwrites the RaceTime text that
        // was just set to the placeholder. When only race 1 is open, no selection method runs, so
        // this call sets no highlight and writes no "Scene Selection" value.
        logicProgress();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Called on Back release, so after returning to this screen the next tap on any card only
    /// selects it and does not go straight to the difficulty step.
    /// </summary>
    void unselectAll()
    {
        selectedBuilding = false;
        selectedBuildingRev = false;
        selectedCentralPark = false;
        selectedCentralParkRev = false;
        selectedBridge = false;
        selectedBridgeRev = false;
    }

    /// <summary>
    /// Selects race 1 (Building); the other five methods follow the same steps with their own card
    /// number, scene name and flag. A tap when the flag is clear only selects, and a tap when it is
    /// already set calls goDifficult. Example: tap Race1 → highlight and flag set; tap Race1 again
    /// → goDifficult.
    /// </summary>
    public void building()
    {
        // Refreshes the star icons of the card being selected from the saved count; the times are
        // not refreshed here.
        setStar(1);

        // The chosen track is handed on only through this saved key, so the last selection method
        // called decides which scene is stored.
        PPC.SetString("Scene Selection", "SceneNYBuilding");

        // The highlight uses one green RGB for all cards, and only alpha differs: 1 for the chosen
        // card and 0 for the other five, which hides their tint.
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        // Because Start sets selectedBuilding before logicProgress, a first tap on Race1 confirms
        // at once when no other track is unlocked.
        if (selectedBuilding == true)
        {
            selectedBuilding = false;
            GameObject.Find("Controll").GetComponent<ControllScenes>().goDifficult();
        }
        // The flag is set again after goDifficult, so every further tap on the same card calls
        // goDifficult again until another card or Back clears it.
        selectedBuilding = true;
        selectedBuildingRev = false;
        selectedCentralPark = false;
        selectedCentralParkRev = false;
        selectedBridge = false;
        selectedBridgeRev = false;
    }

    /// <summary>
    /// Race2 card, star slot 2, scene "SceneNYCentralPark"; otherwise the same select-then-confirm
    /// steps as building.
    /// </summary>
    public void centralPark()
    {
        setStar(2);

        PPC.SetString("Scene Selection", "SceneNYCentralPark");

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);


        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        // During logicProgress this flag is always clear at this point, because the method called
        // before it left only its own flag set, so unlocking never triggers goDifficult.
        if (selectedCentralPark == true)
        {
            selectedCentralPark = false;
            GameObject.Find("Controll").GetComponent<ControllScenes>().goDifficult();
        }

        selectedBuilding = false;
        selectedBuildingRev = false;
        selectedCentralPark = true;
        selectedCentralParkRev = false;
        selectedBridge = false;
        selectedBridgeRev = false;
    }

    /// <summary>
    /// Race3 card, star slot 3, scene "SceneNYBridge"; same select-then-confirm steps.
    /// </summary>
    public void bridge()
    {
        setStar(3);

        PPC.SetString("Scene Selection", "SceneNYBridge");
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        if (selectedBridge == true)
        {
            selectedBridge = false;
            GameObject.Find("Controll").GetComponent<ControllScenes>().goDifficult();
        }
        selectedBuilding = false;
        selectedBuildingRev = false;
        selectedCentralPark = false;
        selectedCentralParkRev = false;
        selectedBridge = true;
        selectedBridgeRev = false;
    }

    /// <summary>
    /// Race4 card, whose label in Start is "Building Rev", star slot 4, scene
    /// "SceneNYBuildingReverse".
    /// </summary>
    public void buildingRev()
    {
        setStar(4);

        PPC.SetString("Scene Selection", "SceneNYBuildingReverse");

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        if (selectedBuildingRev == true)
        {
            selectedBuildingRev = false;
            GameObject.Find("Controll").GetComponent<ControllScenes>().goDifficult();
        }
        selectedBuilding = false;
        selectedBuildingRev = true;
        selectedCentralPark = false;
        selectedCentralParkRev = false;
        selectedBridge = false;
        selectedBridgeRev = false;
    }

    /// <summary>
    /// Race5 card, labelled "Bridge Rev" in Start, star slot 5, scene "SceneNYBridgeReverse".
    /// </summary>
    public void bridgeRev()
    {
        setStar(5);

        PPC.SetString("Scene Selection", "SceneNYBridgeReverse");

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        if (selectedBridgeRev == true)
        {
            selectedBridgeRev = false;
            GameObject.Find("Controll").GetComponent<ControllScenes>().goDifficult();
        }
        selectedBuilding = false;
        selectedBuildingRev = false;
        selectedCentralPark = false;
        selectedCentralParkRev = false;
        selectedBridge = false;
        selectedBridgeRev = true;
    }

    /// <summary>
    /// Race6 card, labelled "Central Park Rev" in Start, star slot 6, scene
    /// "SceneNYCentralParkReverse".
    /// </summary>
    public void centralParkRev()
    {
        setStar(6);

        PPC.SetString("Scene Selection", "SceneNYCentralParkReverse");

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 1f);

        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").GetComponent<RawImage>().color = new Color(0.21f, 0.52f, 0.15f, 0f);

        if (selectedCentralParkRev == true)
        {
            selectedCentralParkRev = false;
            GameObject.Find("Controll").GetComponent<ControllScenes>().goDifficult();
        }
        selectedBuilding = false;
        selectedBuildingRev = false;
        selectedCentralPark = false;
        selectedCentralParkRev = true;
        selectedBridge = false;
        selectedBridgeRev = false;
    }

    /// <summary>
    /// Rebuilds the unlock state from saved stars: it first shows every card and every Block
    /// overlay, then hides the overlay of each card whose threshold is met. The five unlock checks
    /// are independent of each other, and none tests whether the previous card was unlocked.
    /// </summary>
    public void logicProgress()
    {
        // Cards are shown for all six races, locked or not; only the Block child marks a card as
        // locked.
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").Find("Card").gameObject.SetActive(true);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").Find("Card").gameObject.SetActive(true);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").Find("Card").gameObject.SetActive(true);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").Find("Card").gameObject.SetActive(true);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").Find("Card").gameObject.SetActive(true);
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").Find("Card").gameObject.SetActive(true);
        // All six Block overlays are switched on first, so this method gives the same result
        // however many times it runs.
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").Find("Block").gameObject.SetActive(true);


        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").Find("Block").gameObject.SetActive(true);


        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").Find("Block").gameObject.SetActive(true);


        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").Find("Block").gameObject.SetActive(true);


        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").Find("Block").gameObject.SetActive(true);


        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").Find("Block").gameObject.SetActive(true);

        //First race
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race1").Find("Block").gameObject.SetActive(false);


        //First race
        setStar(1);
        // Race 1 is always open, so its stars and record are always filled; the other cards get
        // theirs only inside their unlock branches.
        setTime(1);
        // Race 2 needs at least one star on race 1.
        if (PPC.GetCityStars(city, "1") >= 1)
        {
            // For each unlocked race, the Button component on the RaceN object is disabled and its
            // Block overlay is hidden; race 1's Button is never changed here.
            transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").GetComponent<Button>().enabled = false;
            transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race2").Find("Block").gameObject.SetActive(false);

            // The selection method refreshes the card's stars and moves the highlight, but it does
            // not write the record, so setTime follows it.
            centralPark();
            setTime(2);
        }

        // Race N (from 3 to 6) needs the star total of races 1 to N-1 to reach 2N-3 and race N-1
        // to have at least one star. Example: stars 3, 2, 0 → race 3 opens (5 ≥ 3, race 2 = 2),
        // race 4 stays locked (5 ≥ 5 but race 3 = 0).
        if ((PPC.GetCityStars(city, "1") + PPC.GetCityStars(city, "2")) >= 3 && PPC.GetCityStars(city, "2") != 0)
        {
            transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").GetComponent<Button>().enabled = false;
            transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race3").Find("Block").gameObject.SetActive(false);

            bridge();
            setTime(3);
        }

        // Race 4 threshold: total of races 1-3 at least 5, with race 3 non-zero.
        if ((PPC.GetCityStars(city, "1") + PPC.GetCityStars(city, "2") + PPC.GetCityStars(city, "3")) >= 5 && PPC.GetCityStars(city, "3") != 0)
        {
            transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").GetComponent<Button>().enabled = false;
            transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race4").Find("Block").gameObject.SetActive(false);

            buildingRev();
            setTime(4);
        }

        // Race 5 threshold: total of races 1-4 at least 7, with race 4 non-zero.
        if ((PPC.GetCityStars(city, "1") + PPC.GetCityStars(city, "2") + PPC.GetCityStars(city, "3") + PPC.GetCityStars(city, "4")) >= 7 && PPC.GetCityStars(city, "4") != 0)
        {
            transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").GetComponent<Button>().enabled = false;
            transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race5").Find("Block").gameObject.SetActive(false);
            bridgeRev();
            setTime(5);
        }

        // Race 6 threshold: total of races 1-5 at least 9, with race 5 non-zero.
        if ((PPC.GetCityStars(city, "1") + PPC.GetCityStars(city, "2") + PPC.GetCityStars(city, "3") + PPC.GetCityStars(city, "4") + PPC.GetCityStars(city, "5")) >= 9 && PPC.GetCityStars(city, "5") != 0)
        {
            transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").GetComponent<Button>().enabled = false;
            transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race6").Find("Block").gameObject.SetActive(false);
            centralParkRev();
            setTime(6);
        }
    }

    /// <summary>
    /// Shows the saved star count on card idRace by toggling the first child of Star1, Star2 and
    /// Star3. Example: 2 stars → Star1 and Star2 children on, Star3 child off.
    /// </summary>
    private void setStar(int idRace)
    {
        // Only 0 to 3 have cases; any other value changes no icon, so the card keeps its earlier
        // state.
        switch (PPC.GetStars(city, idRace))
        {
            case 0:
                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                .Find("Star1").GetChild(0).gameObject.SetActive(false);
                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                    .Find("Star2").GetChild(0).gameObject.SetActive(false);
                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                    .Find("Star3").GetChild(0).gameObject.SetActive(false);
                break;
            case 1:

                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                .Find("Star1").GetChild(0).gameObject.SetActive(true);
                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                    .Find("Star2").GetChild(0).gameObject.SetActive(false);
                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                    .Find("Star3").GetChild(0).gameObject.SetActive(false);
                break;
            case 2:

                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                .Find("Star1").GetChild(0).gameObject.SetActive(true);
                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                    .Find("Star2").GetChild(0).gameObject.SetActive(true);
                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                    .Find("Star3").GetChild(0).gameObject.SetActive(false);
                break;
            case 3:
                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                .Find("Star1").GetChild(0).gameObject.SetActive(true);
                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                    .Find("Star2").GetChild(0).gameObject.SetActive(true);
                transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                    .Find("Star3").GetChild(0).gameObject.SetActive(true);
                break;
        }

    }

    /// <summary>
    /// Turns the saved record in seconds into mm:ss:mmm digits and writes it to card idRace's
    /// RaceTime label. Every part is truncated, not rounded, so 59.9996 shows as "00:59:999".
    /// </summary>
    private void setTime(int idRace)
    {
        float time = PPC.GetRecord(city, idRace);
        int minuteTens, minuteUnits, secondTens, secondUnits, milliHundreds, milliTens, milliUnits;

        // The cast applies to time before dividing, so this is integer division on whole seconds.
        // Example: 125.4567 → 125 / 60 = 2 minutes.
        int minute = (int)time / 60;
        int sec;
        float millis;

        // Both % results keep the float fraction: 125.4567 % 60 = 5.4567, giving sec 5, and
        // 125.4567 % 1 = 0.4567.
        float second = time % 60;
        sec = (int)second;
        millis = time % 1;
        // Minutes are split into two digits; 100 minutes or more gives minuteTens of 10 or more,
        // so the text then holds three minute characters.
        minuteTens = minute / 10;
        minuteUnits = minute % 10;
        secondTens = sec / 10;
        secondUnits = sec % 10;

        millis *= 1000;

        // millis 456.7 is truncated to 456 and split into 4, 5 and 6.
        milliHundreds = (int)millis / 100;
        milliTens = ((int)millis % 100) / 10;
        milliUnits = (int)millis % 10;

        // Starting with minuteTens.ToString() makes every + a string concatenation; without it,
        // the leading ints would be added as numbers. Example: 125.4567 → "02:05:456".
        string raceRecordTime = minuteTens.ToString() + minuteUnits + ":" + secondTens + secondUnits + ":" + milliHundreds + milliTens + milliUnits;
        // Looks the label up again by path instead of using the cached raceRecord fields; both
        // point at the same RaceTime Text.
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Scroll View").Find("Viewport").Find("Content").Find("Race" + idRace).Find("Card")
                       .Find("RaceTime").GetComponent<Text>().text = "Race Record " + raceRecordTime;
    }

    /// <summary>
    /// Shows the first child of Back while the pointer is held down on it.
    /// </summary>
    private void backClickDown()
    {
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Back").GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides that child again and clears every selection flag, so a later first tap on a card only
    /// highlights it.
    /// </summary>
    private void backClickUp()
    {
        transform.parent.Find("CanvasSinglePlayer" + city).Find("Component").Find("Back").GetChild(0).gameObject.SetActive(false);
        unselectAll();
    }

    private void selectClickDown()
    {

    }

    private void selectClickUp()
    {

    }
}
