/*
 * Maps artist ids 1 to 8 to eight named child objects of this transform and to display names.
 * selectedArtistId holds the current id, and setSelectedArtist only stores it. The parameterless
 * getters resolve that id to a child Transform or GameObject, while the overloads that take an id
 * ignore the field. addSelectedArtist changes which child is active without touching the field, so
 * callers that want both must call both. getPlayerArtistName reads its id from the "Selected
 * Artist" preference instead of the field.
 */
using UnityEngine;

public class MSelectedArtistControll : MonoBehaviour {


    /// <summary>
    /// Any value outside 1 to 8, including the 0 set in Start, makes every getter here return null.
    /// </summary>
    public int selectedArtistId { get; set; }

    // Use this for initialization
    void Start () {
        // Resets the id to 0 when the component starts, overwriting any value stored earlier
        // through setSelectedArtist.
        selectedArtistId = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Deactivates all eight children. Find searches only direct children by exact name, and a
    /// missing child makes the .gameObject access throw NullReferenceException, so any later
    /// children are left untouched.
    /// </summary>
    private void disableAllArtists()
    {
        transform.Find("Fatboy").gameObject.SetActive(false);
        transform.Find("bandz").gameObject.SetActive(false);
        transform.Find("snap dogg").gameObject.SetActive(false);
        transform.Find("durk").gameObject.SetActive(false);
        transform.Find("Mulher").gameObject.SetActive(false);
        transform.Find("hypno").gameObject.SetActive(false);
        transform.Find("chopsquad").gameObject.SetActive(false);
        transform.Find("fredo_santana").gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the id without checking its range or changing which child is shown; call
    /// addSelectedArtist with the same id to make the scene match.
    /// </summary>
    public void setSelectedArtist(int selectedArtistId)
    {
        this.selectedArtistId = selectedArtistId;
    }

    /// <summary>
    /// Returns null both for an unknown id and when the named child is missing, because Find yields
    /// null rather than throwing. Find also returns inactive children, so the lookup works
    /// whichever child addSelectedArtist left active.
    /// </summary>
    public Transform getSelectedArtistTransform()
    {
        switch (selectedArtistId)
        {
            case 1:
                return transform.Find("Fatboy");
            case 2:
                return transform.Find("bandz");
            case 3:
                return transform.Find("snap dogg");
            case 4:
                return transform.Find("durk");
            case 5:
                return transform.Find("Mulher");
            case 6:
                return transform.Find("hypno");
            case 7:
                return transform.Find("chopsquad");
            case 8:
                return transform.Find("fredo_santana");
            default:
                return null;
        }
    }

    /// <summary>
    /// Same lookup keyed by the argument, so getSelectedArtistTransform(3) resolves to the "snap
    /// dogg" child whatever the stored id is.
    /// </summary>
    public Transform getSelectedArtistTransform(int id)
    {
        switch (id)
        {
            case 1:
                return transform.Find("Fatboy");
            case 2:
                return transform.Find("bandz");
            case 3:
                return transform.Find("snap dogg");
            case 4:
                return transform.Find("durk");
            case 5:
                return transform.Find("Mulher");
            case 6:
                return transform.Find("hypno");
            case 7:
                return transform.Find("chopsquad");
            case 8:
                return transform.Find("fredo_santana");
            default:
                return null;
        }
    }

    /// <summary>
    /// Unlike the Transform getter, a missing child here throws NullReferenceException on
    /// .gameObject; only an id outside 1 to 8 returns null. Example: a stored id of 2 returns the
    /// bandz child whether or not it is active.
    /// </summary>
    public GameObject getSelectedArtistObject()
    {
        switch (selectedArtistId)
        {
            case 1:
                return transform.Find("Fatboy").gameObject;
            case 2:
                return transform.Find("bandz").gameObject;
            case 3:
                return transform.Find("snap dogg").gameObject;
            case 4:
                return transform.Find("durk").gameObject;
            case 5:
                return transform.Find("Mulher").gameObject;
            case 6:
                return transform.Find("hypno").gameObject;
            case 7:
                return transform.Find("chopsquad").gameObject;
            case 8:
                return transform.Find("fredo_santana").gameObject;
            default:
                return null;
        }
    }

    /// <summary>
    /// Argument-keyed form of getSelectedArtistObject, with the same null and exception behaviour.
    /// </summary>
    public GameObject getSelectedArtistObject(int id)
    {
        switch (id)
        {
            case 1:
                return transform.Find("Fatboy").gameObject;
            case 2:
                return transform.Find("bandz").gameObject;
            case 3:
                return transform.Find("snap dogg").gameObject;
            case 4:
                return transform.Find("durk").gameObject;
            case 5:
                return transform.Find("Mulher").gameObject;
            case 6:
                return transform.Find("hypno").gameObject;
            case 7:
                return transform.Find("chopsquad").gameObject;
            case 8:
                return transform.Find("fredo_santana").gameObject;
            default:
                return null;
        }
    }

    /// <summary>
    /// Activates the child for id and deactivates the other seven; an id outside 1 to 8 matches no
    /// case and changes nothing.
    /// </summary>
    public void addSelectedArtist(int id)
    {
        // A missing child throws when .gameObject is read and the catch swallows the exception.
        // Calls already made stay applied and later ones are skipped: with id 3 and no "durk"
        // child, the first two children are turned off and "snap dogg" on, while the last four
        // keep their old state.
        try
        {
            switch (id)
            {
                case 1:
                    transform.Find("Fatboy").gameObject.SetActive(true);
                    transform.Find("bandz").gameObject.SetActive(false);
                    transform.Find("snap dogg").gameObject.SetActive(false);
                    transform.Find("durk").gameObject.SetActive(false);
                    transform.Find("Mulher").gameObject.SetActive(false);
                    transform.Find("hypno").gameObject.SetActive(false);
                    transform.Find("chopsquad").gameObject.SetActive(false);
                    transform.Find("fredo_santana").gameObject.SetActive(false);
                    break;
                case 2:
                    transform.Find("Fatboy").gameObject.SetActive(false);
                    transform.Find("bandz").gameObject.SetActive(true);
                    transform.Find("snap dogg").gameObject.SetActive(false);
                    transform.Find("durk").gameObject.SetActive(false);
                    transform.Find("Mulher").gameObject.SetActive(false);
                    transform.Find("hypno").gameObject.SetActive(false);
                    transform.Find("chopsquad").gameObject.SetActive(false);
                    transform.Find("fredo_santana").gameObject.SetActive(false);
                    break;
                case 3:
                    transform.Find("Fatboy").gameObject.SetActive(false);
                    transform.Find("bandz").gameObject.SetActive(false);
                    transform.Find("snap dogg").gameObject.SetActive(true);
                    transform.Find("durk").gameObject.SetActive(false);
                    transform.Find("Mulher").gameObject.SetActive(false);
                    transform.Find("hypno").gameObject.SetActive(false);
                    transform.Find("chopsquad").gameObject.SetActive(false);
                    transform.Find("fredo_santana").gameObject.SetActive(false);
                    break;
                case 4:
                    transform.Find("Fatboy").gameObject.SetActive(false);
                    transform.Find("bandz").gameObject.SetActive(false);
                    transform.Find("snap dogg").gameObject.SetActive(false);
                    transform.Find("durk").gameObject.SetActive(true);
                    transform.Find("Mulher").gameObject.SetActive(false);
                    transform.Find("hypno").gameObject.SetActive(false);
                    transform.Find("chopsquad").gameObject.SetActive(false);
                    transform.Find("fredo_santana").gameObject.SetActive(false);
                    break;
                case 5:
                    transform.Find("Fatboy").gameObject.SetActive(false);
                    transform.Find("bandz").gameObject.SetActive(false);
                    transform.Find("snap dogg").gameObject.SetActive(false);
                    transform.Find("durk").gameObject.SetActive(false);
                    transform.Find("Mulher").gameObject.SetActive(true);
                    transform.Find("hypno").gameObject.SetActive(false);
                    transform.Find("chopsquad").gameObject.SetActive(false);
                    transform.Find("fredo_santana").gameObject.SetActive(false);
                    break;
                case 6:
                    transform.Find("Fatboy").gameObject.SetActive(false);
                    transform.Find("bandz").gameObject.SetActive(false);
                    transform.Find("snap dogg").gameObject.SetActive(false);
                    transform.Find("durk").gameObject.SetActive(false);
                    transform.Find("Mulher").gameObject.SetActive(false);
                    transform.Find("hypno").gameObject.SetActive(true);
                    transform.Find("chopsquad").gameObject.SetActive(false);
                    transform.Find("fredo_santana").gameObject.SetActive(false);
                    break;
                case 7:
                    transform.Find("Fatboy").gameObject.SetActive(false);
                    transform.Find("bandz").gameObject.SetActive(false);
                    transform.Find("snap dogg").gameObject.SetActive(false);
                    transform.Find("durk").gameObject.SetActive(false);
                    transform.Find("Mulher").gameObject.SetActive(false);
                    transform.Find("hypno").gameObject.SetActive(false);
                    transform.Find("chopsquad").gameObject.SetActive(true);
                    transform.Find("fredo_santana").gameObject.SetActive(false);
                    break;
                case 8:
                    transform.Find("Fatboy").gameObject.SetActive(false);
                    transform.Find("bandz").gameObject.SetActive(false);
                    transform.Find("snap dogg").gameObject.SetActive(false);
                    transform.Find("durk").gameObject.SetActive(false);
                    transform.Find("Mulher").gameObject.SetActive(false);
                    transform.Find("hypno").gameObject.SetActive(false);
                    transform.Find("chopsquad").gameObject.SetActive(false);
                    transform.Find("fredo_santana").gameObject.SetActive(true);
                    break;
            }
        }
        catch (System.NullReferenceException)
        {
            
        }
    }


    /// <summary>
    /// Reads the id from the "Selected Artist" preference, where GetInt returns 0 for an absent
    /// key, which yields null. The stored selectedArtistId is not consulted.
    /// </summary>
    public string getPlayerArtistName()
    {
        switch (PlayerPrefs.GetInt("Selected Artist"))
        {
            case 1:
                return "Fatboy See";
            case 2:
                return "DJ Bandz";
            case 3:
                return "Snap Dogg";
            case 4:
                return "Lil Durk";
            case 5:
                return "Doll";
            case 6:
                return "Hypno Carlito";
            case 7:
                return "Chopsquad";
            case 8:
                return "Fredo Santana";
            default:
                return null;
        }
    }

    /// <summary>
    /// Same name table keyed by the argument. These ids must stay in step with the child-name
    /// switches above, and id 5's display string differs from its child name "Mulher".
    /// </summary>
    public string getArtistName(int id)
    {
        switch (id)
        {
            case 1:
                return "Fatboy See";
            case 2:
                return "DJ Bandz";
            case 3:
                return "Snap Dogg";
            case 4:
                return "Lil Durk";
            case 5:
                return "Doll";
            case 6:
                return "Hypno Carlito";
            case 7:
                return "Chopsquad";
            case 8:
                return "Fredo Santana";
            default:
                return null;
        }
    }
}
