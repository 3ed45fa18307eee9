/*
 * Picks one race's settings from the name of the active scene. String constants name the cities,
 * race steps, their spaced wording and the scenes. Awake compares the active scene's name against
 * the scene constants and a few literal names, then sets the city, step name, step number,
 * narrative lines, lap count, race count and gravity flag, which the getters return. Every branch
 * sets all seven fields, and a scene that matches none leaves them at null, 0 and false. Awake
 * runs before any Start in the loaded scene, so scripts that read the getters from Start onward
 * get filled values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class RacesConstantsScript : MonoBehaviour
{
    /// <summary>
    /// City identifiers returned by getCityName. Where an identifier drops a space, a TEXT twin
    /// holds the spaced wording: for example, NEWYORK is "NewYork" and NEWYORKTEXT is "New York".
    /// </summary>
    public const string CHICAGO = "Chicago";

    public const string NEWYORK = "NewYork";
    public const string NEWYORKTEXT = "New York";

    public const string MIAMI = "Miami";

    public const string ATLANTA = "Atlanta";

    public const string BATONROUGE = "BatonRouge";
    public const string BATONROUGETEXT = "Baton Rouge";

    public const string HOUSTON = "Houston";

    public const string LASVEGAS = "LasVegas";
    public const string LASVEGASTEXT = "Las Vegas";

    public const string LOSANGELES = "LosAngeles";
    public const string LOSANGELESTEXT = "Los Angeles";

    public const string MULTIPLAYER = "Multiplayer";

    /// <summary>
    /// Step names returned by getStepName. Each track has a Rev twin, and the Chicago branches in
    /// Awake use both members of each pair across their six steps.
    /// </summary>
    public const string ESSEX = "79th St Essex";
    public const string ESSEXREV = "79th St Essex Rev";

    public const string SOUTHGREEN = "South Green";
    public const string SOUTHGREENREV = "South Green Rev";

    public const string NORMAL = "Normal St";
    public const string NORMALREV = "Normal St Rev";

    /// <summary>
    /// BUILDING and BRIDGE keep internal step names, while their TEXT twins carry different
    /// wording, Empire St and Manhattan.
    /// </summary>
    public const string BUILDING = "Building";
    public const string BUILDINGREV = "Building Rev";
    public const string BUILDINGTEXT = "Empire St";
    public const string BUILDINGREVTEXT = "Empire St Rev";

    public const string CENTRALPARK = "Central Park";
    public const string CENTRALPARKREV = "Central Park Rev";

    public const string BRIDGE = "Bridge";
    public const string BRIDGEREV = "Bridge Rev";
    public const string BRIDGETEXT = "Manhattan";
    public const string BRIDGEREVTEXT = "Manhattan Rev";

    /// <summary>
    /// This is the only Baton Rouge step-name constant; the other two Baton Rouge scenes store
    /// their scene constants as step names.
    /// </summary>
    public const string STATECAPITOLPARK = "State Capitol Park";

    /// <summary>
    /// Awake compares these scene names for exact equality with the active scene's name, so a
    /// renamed scene matches no branch and every field keeps its default.
    /// </summary>
    public const string SCENEESSEX = "Scene79EssexNew";
    public const string SCENEESSEXREV = "Scene79EssexReverseNew";
    public const string SCENESOUTHGREEN = "SceneSouthGreenStreetNew";
    public const string SCENESOUTHGREENREV = "SceneSouthGreenStreetReverseNew";
    public const string SCENENORMAL = "SceneNew";
    public const string SCENENORMALREV = "SceneReverseNew";
    public const string SCENEBUILDING = "SceneNYBuilding";
    public const string SCENEBUILDINGREV = "SceneNYBuildingReverse";
    public const string SCENECENTRALPARK = "SceneNYCentralPark";
    public const string SCENECENTRALPARKREV = "SceneNYCentralParkReverse";
    public const string SCENEBRIDGE = "SceneNYBridge";
    public const string SCENEBRIDGEREV = "SceneNYBridgeReverse";
    public const string SCENEBRSTATECAPITOLPARK = "SceneBRStateCapitolPark";
    public const string SCENEBRTRAIN = "SceneBRTrain";
    public const string SCENEBRSTADIUM = "SceneBRStadium";


    public const int TOTALARTISTNUMBER = 10;
    public const int TOTALCARNUMBER = 8;
    public const int TOTALCITIES = 2;




    /// <summary>
    /// Per-race state that is written only in Awake and read only through the getters below.
    /// </summary>
    private string city;
    private string stepName;
    private int step;

    /// <summary>
    /// Holds the narrative lines for the current race, one to four per scene. The multiplayer
    /// branch stores a single empty string, so the array is not null there.
    /// </summary>
    private string[] texts;

    /// <summary>
    /// totalRaces is 6 in every Chicago, New York and Baton Rouge branch, matching the six steps of
    /// the Chicago and New York chains; multiplayer and the "Toad Harbor" scene use 1.
    /// </summary>
    private int totalLaps;
    private int totalRaces;

    /// <summary>
    /// Every branch in Awake sets this to true.
    /// </summary>
    private bool gravitySystem;


    // Use this for initialization
    private void Awake()
    {
        // The Chicago chain runs steps 1 to 6 in this order: Essex, South Green, South Green Rev,
        // Essex Rev, Normal, Normal Rev. Lap counts range from 2 to 5.
        if (SceneManager.GetActiveScene().name == SCENEESSEX)
        {
            city = CHICAGO;
            stepName = ESSEX;
            step = 1;

            texts = new string[4];
            texts[0] = "Welcome to My Galvora Racing, im here to help you be the best and be crowned the Racing King.";
            texts[1] = "Every year all artist from around the world gather to race and see who will be crowned the \"King\".";
            texts[2] = "You have to win every race to earn a chance to be crowned.\u00A0";
            texts[3] = "Here’s your first race, Good Luck!";

            totalLaps = 5;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENESOUTHGREEN)
        {
            city = CHICAGO;
            stepName = SOUTHGREEN;
            step = 2;

            texts = new string[2];
            texts[0] = "You did good, keep it up!";
            texts[1] = "You won the first race, but its only the beginning, it only gets harder from here.";

            totalLaps = 3;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENESOUTHGREENREV)
        {
            city = CHICAGO;
            stepName = SOUTHGREENREV;
            step = 3;

            texts = new string[2];
            texts[0] = "Your making it look easy.";
            texts[1] = "Don't get comfortable all the other racers noticed you now, good Luck!\u00A0";

            totalLaps = 3;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENEESSEXREV)
        {
            city = CHICAGO;
            stepName = ESSEXREV;
            step = 4;

            texts = new string[2];
            texts[0] = "The streets are talking, your embarassing the other racers and they dont like it.";
            texts[1] = "Don’t let up now, show them you're the true ‘King’!\u00A0";

            totalLaps = 5;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENENORMAL)
        {
            city = CHICAGO;
            stepName = NORMAL;
            step = 5;

            texts = new string[4];
            texts[0] = "Your close!";
            texts[1] = "Everyone's rooting for you now, don’t let them down.";
            texts[2] = "Names come and go fast in these streets, yours look like its here to stay.";
            texts[3] = "Keep up the good work!";

            totalLaps = 2;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENENORMALREV)
        {
            city = CHICAGO;
            stepName = NORMALREV;
            step = 6;

            texts = new string[4];
            texts[0] = "Woah Great Job! It wasn’t easy getting this far huh?";
            texts[1] = "The Crown is waiting for you,";
            texts[2] = "just one more race and all of Chicago will be chanting your name through the streets.";
            texts[3] = "It’s time to show them who’s the boss! Good Luck!";

            totalLaps = 3;
            totalRaces = 6;

            gravitySystem = true;
        }

        // This chain starts with a fresh if rather than an else if, so it is tested even after a
        // Chicago match. Because every scene name differs, at most one branch in Awake applies.
        if (SceneManager.GetActiveScene().name == SCENEBUILDING)
        {
            city = NEWYORK;
            stepName = BUILDING;
            step = 1;

            texts = new string[3];
            texts[0] = "Hey, look. New York! Look how far you've gone.";
            texts[1] = "Chicago was a great win but remember New York is alot harder.";
            texts[2] = "Now enough talk, let's play!";

            totalLaps = 3;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENECENTRALPARK)
        {
            city = NEWYORK;
            stepName = CENTRALPARK;
            step = 2;

            texts = new string[2];
            texts[0] = "Great Job, looks like your ready for anything.";
            texts[1] = "This next level is tricky, so play it cool!";

            totalLaps = 4;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENEBRIDGE)
        {
            city = NEWYORK;
            stepName = BRIDGE;
            step = 3;

            texts = new string[2];
            texts[0] = "I doubt your ready for this";
            texts[1] = "Theres a wild Gorilla on the loose, be careful not to get smashed by him!";

            totalLaps = 4;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENEBUILDINGREV)
        {
            city = NEWYORK;
            stepName = BUILDINGREV;
            step = 4;

            texts = new string[2];
            texts[0] = "I dont see anyone stopping you!";
            texts[1] = "Your close to being crowned the My Galvora Racing King in New York!";

            totalLaps = 3;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENEBRIDGEREV)
        {
            city = NEWYORK;
            stepName = BRIDGEREV;
            step = 5;

            texts = new string[2];
            texts[0] = "You cant say you didnt earn this one lol";
            texts[1] = "The Gorilla is back, and he's angrier than ever!";

            totalLaps = 4;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENECENTRALPARKREV)
        {
            city = NEWYORK;
            stepName = CENTRALPARKREV;
            step = 6;

            texts = new string[3];
            texts[0] = "No Cap";
            texts[1] = "This is it. The last race, the Crown of New York is there for the taking.";
            texts[2] = "It wont come easy, so be ready!";

            totalLaps = 4;
            totalRaces = 6;

            gravitySystem = true;
        }


        // Each Baton Rouge branch sets step 1, the same single line and 6 races. The three differ
        // only in step name and laps: 4, 3 and 5.
        if (SceneManager.GetActiveScene().name == SCENEBRSTATECAPITOLPARK)
        {
            city = BATONROUGE;
            stepName = STATECAPITOLPARK;
            step = 1;

            texts = new string[1];
            texts[0] = "Hey, look. Baton Rouge!";

            totalLaps = 4;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENEBRTRAIN)
        {
            city = BATONROUGE;
            // The step name is the scene constant itself, so getStepName returns "SceneBRTrain"
            // for this scene.
            stepName = SCENEBRTRAIN;
            step = 1;

            texts = new string[1];
            texts[0] = "Hey, look. Baton Rouge!";

            totalLaps = 3;
            totalRaces = 6;

            gravitySystem = true;
        }
        else if (SceneManager.GetActiveScene().name == SCENEBRSTADIUM)
        {
            city = BATONROUGE;
            stepName = SCENEBRSTADIUM;
            step = 1;

            texts = new string[1];
            texts[0] = "Hey, look. Baton Rouge!";

            totalLaps = 5;
            totalRaces = 6;

            gravitySystem = true;
        }


        // Matched by a literal scene name rather than a constant. It sets one race of 5 laps.
        if (SceneManager.GetActiveScene().name == "SceneSouthGreenStreetNewMultiplayer")
        {
            city = MULTIPLAYER;
            stepName = MULTIPLAYER;
            step = 1;

            texts = new string[1];
            texts[0] = string.Empty;

            totalLaps = 5;
            totalRaces = 1;

            gravitySystem = true;
        }

        // Matched by a literal scene name, with literal city and step strings. It sets a single
        // race of 10 laps.
        if (SceneManager.GetActiveScene().name == "Toad Harbor")
        {
            city = "Teste";
            stepName = "Teste1";
            step = 1;

            texts = new string[1];
            texts[0] = "Hey, look. Teste!";

            totalLaps = 10;
            totalRaces = 1;

            gravitySystem = true;
        }
    }

    // Use this for initialization
    void Start()
    {

    }


    /// <summary>
    /// Returns null if the active scene matched no branch in Awake.
    /// </summary>
    public string getCityName()
    {
        return city;
    }

    public string getStepName()
    {
        return stepName;
    }

    /// <summary>
    /// The step number within its city's chain; it is 1 for every Baton Rouge, multiplayer and
    /// "Toad Harbor" scene.
    /// </summary>
    public int getStep()
    {
        return step;
    }

    /// <summary>
    /// Returns the stored array itself, so a caller that writes into it changes what later callers
    /// receive.
    /// </summary>
    public string[] getNarrativeTexts()
    {
        return texts;
    }

    /// <summary>
    /// Returns zero if no branch in Awake matched.
    /// </summary>
    public int getTotalLaps()
    {
        return totalLaps;
    }

    public int getTotalRaces()
    {
        return totalRaces;
    }

    public bool getIsGravitySystem()
    {
        return gravitySystem;
    }

}
