/*
 * Shows the stored artist choice on the player's car. At startup, the race script on the root
 * object checks whether the parent is a player car. If it is, the child for the stored "Selected
 * Artist" id is activated and every other child among the first eleven is destroyed. Artist ids 1
 * to 11 map to child positions 0 to 10 in the index-based getters, and to fixed child names in the
 * name-based transform getter. Two more lookups turn an id into a display name. The parameterless
 * getters read selectedArtistId, which Start never sets; only its setter or setSelectedArtist
 * changes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedArtistControll : MonoBehaviour
{
    private bool waited = false;

    // Use this for initialization
    void Start()
    {     
        // The root object must carry a RaceScriptNew, and the car (this object's parent) is what
        // gets checked. For any other car Start does nothing, so its artist children keep whatever
        // active state the scene gave them.
        if (transform.root.GetComponent<RaceScriptNew>().isPlayerCar(transform.parent))
        {
            // The stored value is passed unchanged; addSelectedArtist itself turns 0 or a negative
            // id into 1.
            addSelectedArtist(PPC.GetInt("Selected Artist"));
        }
    }


    /// <summary>
    /// Deactivates every current child, however many there are, but keeps them alive, whereas
    /// addSelectedArtist destroys the unselected ones.
    /// </summary>
    private void disableAllArtists()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Artist id read by the parameterless getters. It stays 0 until set, and 0 or any value
    /// outside 1 to 11 makes those getters return null.
    /// </summary>
    public int selectedArtistId { get; set; }

    public void setSelectedArtist(int selectedArtistId)
    {
        this.selectedArtistId = selectedArtistId;
    }

    /// <summary>
    /// Maps id n to the child at position n-1, so a selectedArtistId of 3 returns GetChild(2).
    /// Because it goes by position, the result depends on child order. Once addSelectedArtist's
    /// destroy requests complete, the kept artist is the only child left and sits at index 0.
    /// </summary>
    public Transform getSelectedArtistTransform()
    {
        switch (selectedArtistId)
        {
            case 1:
                return transform.GetChild(0);
            case 2:
                return transform.GetChild(1);
            case 3:
                return transform.GetChild(2);
            case 4:
                return transform.GetChild(3);
            case 5:
                return transform.GetChild(4);
            case 6:
                return transform.GetChild(5);
            case 7:
                return transform.GetChild(6);
            case 8:
                return transform.GetChild(7);
            case 9:
                return transform.GetChild(8);
            case 10:
                return transform.GetChild(9);
            case 11:
                return transform.GetChild(10);
        }
        return null;
    }

    /// <summary>
    /// Unlike the parameterless overload, this finds the child by a fixed name, so it does not
    /// depend on child order and still finds the kept artist after the others are gone.
    /// SelectedCarControll.getPlayerArtist calls it with the stored artist id. Ids outside 1 to 11
    /// return null.
    /// </summary>
    public Transform getSelectedArtistTransform(int id)
    {
        switch (id)
        {
            case 1:
                return transform.Find("Fatboy").transform;

            case 2:
                return transform.Find("Adrien Broner").transform;

            case 3:
                return transform.Find("tee_grizzley").transform;

            case 4:
                return transform.Find("durk").transform;

            case 5:
                return transform.Find("Mulher").transform;

            case 6:
                return transform.Find("hypno").transform;

            case 7:
                return transform.Find("chopsquad").transform;

            case 8:
                return transform.Find("fredo_santana").transform;

            case 9:
                return transform.Find("trae").transform;

            case 10:
                return transform.Find("supreme").transform;

            case 11:
                return transform.Find("Postmalone").transform;
        }
        return null;
    }

    /// <summary>
    /// Same position mapping as getSelectedArtistTransform() but returns the GameObject, so an id
    /// of 11 gives GetChild(10). The default 0 and any other out-of-range id return null.
    /// </summary>
    public GameObject getSelectedArtistObject()
    {
        switch (selectedArtistId)
        {
            case 1:
                return transform.GetChild(0).gameObject;
            case 2:
                return transform.GetChild(1).gameObject;
            case 3:
                return transform.GetChild(2).gameObject;
            case 4:
                return transform.GetChild(3).gameObject;
            case 5:
                return transform.GetChild(4).gameObject;
            case 6:
                return transform.GetChild(5).gameObject;
            case 7:
                return transform.GetChild(6).gameObject;
            case 8:
                return transform.GetChild(7).gameObject;
            case 9:
                return transform.GetChild(8).gameObject;
            case 10:
                return transform.GetChild(9).gameObject;
            case 11:
                return transform.GetChild(10).gameObject;
        }
        return null;
    }

    /// <summary>
    /// Position mapping for an explicit id rather than the property: id n gives child n-1, so id 1
    /// gives GetChild(0). Ids outside 1 to 11 return null.
    /// </summary>
    public GameObject getSelectedArtistObject(int id)
    {
        switch (id)
        {
            case 1:
                return transform.GetChild(0).gameObject;
            case 2:
                return transform.GetChild(1).gameObject;
            case 3:
                return transform.GetChild(2).gameObject;
            case 4:
                return transform.GetChild(3).gameObject;
            case 5:
                return transform.GetChild(4).gameObject;
            case 6:
                return transform.GetChild(5).gameObject;
            case 7:
                return transform.GetChild(6).gameObject;
            case 8:
                return transform.GetChild(7).gameObject;
            case 9:
                return transform.GetChild(8).gameObject;
            case 10:
                return transform.GetChild(9).gameObject;
            case 11:
                return transform.GetChild(10).gameObject;
        }
        return null;
    }

    /// <summary>
    /// Keeps a single artist: it activates child id-1 and destroys the other ten children among
    /// indices 0 to 10. An id above 11 matches no case, so nothing is activated or destroyed. Any
    /// children past index 10 are never touched.
    /// </summary>
    public void addSelectedArtist(int id)
    {
        // Zero or negative ids fall back to the first artist, child 0.
        if(id <= 0)
            id = 1;
        
        // Only a NullReferenceException is caught and swallowed. Any activation and destroy
        // requests issued before it stay in effect, and the remaining steps of that case are
        // skipped.
        try
        {
            // Every case follows the same pattern: activate child id-1, then destroy each
            // remaining index from 0 to 10.
            switch (id)
            {
                case 1:
                    transform.GetChild(0).gameObject.SetActive(true);
                    // Unity's Destroy takes effect at the end of the frame, so childCount and the
                    // child indices do not shift during this sequence. That is why fixed indices 1
                    // to 10 still point at the intended children after earlier destroy calls. For
                    // id 1, child 0 is shown and children 1 to 10 are queued for removal.
                    Destroy(transform.GetChild(1).gameObject);
                    Destroy(transform.GetChild(2).gameObject);
                    Destroy(transform.GetChild(3).gameObject);
                    Destroy(transform.GetChild(4).gameObject);
                    Destroy(transform.GetChild(5).gameObject);
                    Destroy(transform.GetChild(6).gameObject);
                    Destroy(transform.GetChild(7).gameObject);
                    Destroy(transform.GetChild(8).gameObject);
                    Destroy(transform.GetChild(9).gameObject);
                    Destroy(transform.GetChild(10).gameObject);

                    break;

                case 2:
                    transform.GetChild(1).gameObject.SetActive(true);
                    // For id 2, child 1 is kept, so the destroy list skips index 1 and covers 0
                    // and 2 through 10.
                    Destroy(transform.GetChild(0).gameObject);
                    Destroy(transform.GetChild(2).gameObject);
                    Destroy(transform.GetChild(3).gameObject);
                    Destroy(transform.GetChild(4).gameObject);
                    Destroy(transform.GetChild(5).gameObject);
                    Destroy(transform.GetChild(6).gameObject);
                    Destroy(transform.GetChild(7).gameObject);
                    Destroy(transform.GetChild(8).gameObject);
                    Destroy(transform.GetChild(9).gameObject);
                    Destroy(transform.GetChild(10).gameObject);
                    break;

                case 3:
                    transform.GetChild(2).gameObject.SetActive(true);
                    Destroy(transform.GetChild(0).gameObject);
                    Destroy(transform.GetChild(1).gameObject);
                    Destroy(transform.GetChild(3).gameObject);
                    Destroy(transform.GetChild(4).gameObject);
                    Destroy(transform.GetChild(5).gameObject);
                    Destroy(transform.GetChild(6).gameObject);
                    Destroy(transform.GetChild(7).gameObject);
                    Destroy(transform.GetChild(8).gameObject);
                    Destroy(transform.GetChild(9).gameObject);
                    Destroy(transform.GetChild(10).gameObject);
                    break;
                case 4:
                    // For id 4, child 3 stays; all other indices from 0 to 10 are queued for
                    // destruction.
                    transform.GetChild(3).gameObject.SetActive(true);
                    Destroy(transform.GetChild(0).gameObject);
                    Destroy(transform.GetChild(1).gameObject);
                    Destroy(transform.GetChild(2).gameObject);
                    Destroy(transform.GetChild(4).gameObject);
                    Destroy(transform.GetChild(5).gameObject);
                    Destroy(transform.GetChild(6).gameObject);
                    Destroy(transform.GetChild(7).gameObject);
                    Destroy(transform.GetChild(8).gameObject);
                    Destroy(transform.GetChild(9).gameObject);
                    Destroy(transform.GetChild(10).gameObject);
                    break;
                case 5:
                    transform.GetChild(4).gameObject.SetActive(true);
                    Destroy(transform.GetChild(0).gameObject);
                    Destroy(transform.GetChild(1).gameObject);
                    Destroy(transform.GetChild(2).gameObject);
                    Destroy(transform.GetChild(3).gameObject);
                    Destroy(transform.GetChild(5).gameObject);
                    Destroy(transform.GetChild(6).gameObject);
                    Destroy(transform.GetChild(7).gameObject);
                    Destroy(transform.GetChild(8).gameObject);
                    Destroy(transform.GetChild(9).gameObject);
                    Destroy(transform.GetChild(10).gameObject);
                    break;
                case 6:
                    transform.GetChild(5).gameObject.SetActive(true);
                    Destroy(transform.GetChild(0).gameObject);
                    Destroy(transform.GetChild(1).gameObject);
                    Destroy(transform.GetChild(2).gameObject);
                    Destroy(transform.GetChild(3).gameObject);
                    Destroy(transform.GetChild(4).gameObject);
                    Destroy(transform.GetChild(6).gameObject);
                    Destroy(transform.GetChild(7).gameObject);
                    Destroy(transform.GetChild(8).gameObject);
                    Destroy(transform.GetChild(9).gameObject);
                    Destroy(transform.GetChild(10).gameObject);
                    break;
                case 7:
                    transform.GetChild(6).gameObject.SetActive(true);
                    Destroy(transform.GetChild(0).gameObject);
                    Destroy(transform.GetChild(1).gameObject);
                    Destroy(transform.GetChild(2).gameObject);
                    Destroy(transform.GetChild(3).gameObject);
                    Destroy(transform.GetChild(4).gameObject);
                    Destroy(transform.GetChild(5).gameObject);
                    Destroy(transform.GetChild(7).gameObject);
                    Destroy(transform.GetChild(8).gameObject);
                    Destroy(transform.GetChild(9).gameObject);
                    Destroy(transform.GetChild(10).gameObject);
                    break;
                case 8:
                    transform.GetChild(7).gameObject.SetActive(true);
                    Destroy(transform.GetChild(0).gameObject);
                    Destroy(transform.GetChild(1).gameObject);
                    Destroy(transform.GetChild(2).gameObject);
                    Destroy(transform.GetChild(3).gameObject);
                    Destroy(transform.GetChild(4).gameObject);
                    Destroy(transform.GetChild(5).gameObject);
                    Destroy(transform.GetChild(6).gameObject);
                    Destroy(transform.GetChild(8).gameObject);
                    Destroy(transform.GetChild(9).gameObject);
                    Destroy(transform.GetChild(10).gameObject);
                    break;
                case 9:
                    // For id 9, child 8 stays; indices 0 to 7, 9 and 10 are queued for
                    // destruction.
                    transform.GetChild(8).gameObject.SetActive(true);
                    Destroy(transform.GetChild(0).gameObject);
                    Destroy(transform.GetChild(1).gameObject);
                    Destroy(transform.GetChild(2).gameObject);
                    Destroy(transform.GetChild(3).gameObject);
                    Destroy(transform.GetChild(4).gameObject);
                    Destroy(transform.GetChild(5).gameObject);
                    Destroy(transform.GetChild(6).gameObject);
                    Destroy(transform.GetChild(7).gameObject);
                    Destroy(transform.GetChild(9).gameObject);
                    Destroy(transform.GetChild(10).gameObject);
                    break;
                case 10:
                    transform.GetChild(9).gameObject.SetActive(true);
                    Destroy(transform.GetChild(0).gameObject);
                    Destroy(transform.GetChild(1).gameObject);
                    Destroy(transform.GetChild(2).gameObject);
                    Destroy(transform.GetChild(3).gameObject);
                    Destroy(transform.GetChild(4).gameObject);
                    Destroy(transform.GetChild(5).gameObject);
                    Destroy(transform.GetChild(6).gameObject);
                    Destroy(transform.GetChild(7).gameObject);
                    Destroy(transform.GetChild(8).gameObject);
                    Destroy(transform.GetChild(10).gameObject);
                    break;
                case 11:
                    // For the last artist, child 10 is kept, so the destroy list stops at index 9.
                    transform.GetChild(10).gameObject.SetActive(true);
                    Destroy(transform.GetChild(0).gameObject);
                    Destroy(transform.GetChild(1).gameObject);
                    Destroy(transform.GetChild(2).gameObject);
                    Destroy(transform.GetChild(3).gameObject);
                    Destroy(transform.GetChild(4).gameObject);
                    Destroy(transform.GetChild(5).gameObject);
                    Destroy(transform.GetChild(6).gameObject);
                    Destroy(transform.GetChild(7).gameObject);
                    Destroy(transform.GetChild(8).gameObject);
                    Destroy(transform.GetChild(9).gameObject);
                    break;
            }
        }
        catch (System.NullReferenceException)
        {
        }
    }


    /// <summary>
    /// Reads the stored "Selected Artist" id directly instead of selectedArtistId, so it reflects
    /// the saved choice even when the property was never set. A stored 0, or any id outside 1 to
    /// 11, returns null.
    /// </summary>
    public string getPlayerArtistName()
    {
        switch (PPC.GetInt("Selected Artist"))
        {
            case 1:
                return "Fatboy Sse";

            case 2:
                return "Adrien Broner";

            case 3:
                return "Tee Grizzley";

            case 4:
                return "Dooley Funny";

            case 5:
                return "Doll";

            case 6:
                return "Hypno Carlito";

            case 7:
                return "Chopsquad";

            case 8:
                return "Fredo Santana";

            case 9:
                return "Trae tha Truth";

            case 10:
                return "Supreme Patty";

            case 11:
                return "Post Malone";
        }
        return null;
    }

    /// <summary>
    /// Holds the same id-to-name table as getPlayerArtistName but for any id passed in, so the two
    /// tables give the same string for the same id. Out-of-range ids return null.
    /// </summary>
    public string getArtistName(int id)
    {
        switch (id)
        {
            case 1:
                return "Fatboy Sse";

            case 2:
                return "Adrien Broner";

            case 3:
                return "Tee Grizzley";

            case 4:
                return "Dooley Funny";

            case 5:
                return "Doll";

            case 6:
                return "Hypno Carlito";

            case 7:
                return "Chopsquad";

            case 8:
                return "Fredo Santana";

            case 9:
                return "Trae tha Truth";

            case 10:
                return "Supreme Patty";

            case 11:
                return "Post Malone";
        }
        return null;
    }

}
