/*
 * Activates the car named by the stored "Selected Car" value and attaches the "Camera" child to
 * it. When the stored "Game Mode" is 3, no car is activated and the camera goes to "Player1" or,
 * failing that, "RemoteCar". Car ids 1 to 8 map to one fixed name table, repeated in every getter,
 * in addSelectedCar and in enableCam. The parameterless getters read the stored value on each
 * call, not the selectedCarId property. getPlayerArtist links this object to the
 * SelectedArtistControll on the chosen car's "PlayerArtists" child.
 */
using UnityEngine;

public class SelectedCarControll : MonoBehaviour
{
    /// <summary>
    /// Holds the "Camera" child, found by name in enableCam, whose parent is switched to the active
    /// car.
    /// </summary>
    Transform camera;

    // Use this for initialization
    // Controla qual Carro é habilitado na cena.
    // O carro selecionado é acessado por "Selected Car"
    
    void Start()
    {
        // Reset to 0 at every start; nothing in Start derives it from the stored choice.
        selectedCarId = 0;
        // In mode 3 no car is activated here, and enableCam instead looks for "Player1" or
        // "RemoteCar".
        if (PPC.GetInt("Game Mode") != 3)
        {
            // A saved car of 0 counts as none: car 1 is saved and shown, so enableCam and the
            // getters read it too.
            if (PPC.GetInt("Selected Car") == 0)
            {
                PPC.SetInt("Selected Car", 1);
                addSelectedCar(1);
            }
            else
            {
                addSelectedCar(PPC.GetInt("Selected Car"));
            }
        }        
        // Must run after the selection above, because it reads "Selected Car" again and relies on
        // a stored 0 having already been replaced by 1.
        enableCam();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Deactivates all eight car children by name. Start never calls it, and addSelectedCar never
    /// turns other cars off.
    /// </summary>
    private void disableAllCars()
    {
        transform.Find("SportCar").gameObject.SetActive(false);
        transform.Find("Impala").gameObject.SetActive(false);
        transform.Find("Caminhonete").gameObject.SetActive(false);
        transform.Find("Muscle").gameObject.SetActive(false);
        transform.Find("RollsRoyce").gameObject.SetActive(false);
        transform.Find("Hummer").gameObject.SetActive(false);
        transform.Find("BMW").gameObject.SetActive(false);
        transform.Find("Corvette").gameObject.SetActive(false);
    }

    /// <summary>
    /// Set to 0 in Start and changed by setSelectedCar; the lookups below use the stored value
    /// instead.
    /// </summary>
    public int selectedCarId {get; set;}

    public void setSelectedCar(int selectedCarId) {
        this.selectedCarId = selectedCarId;
    }

    /// <summary>
    /// In mode 3 this returns the multiplayer car whatever id is stored. Otherwise ids 1 to 8 map
    /// to child names, so 5 gives "Impala". Any other id, including 0, returns null.
    /// </summary>
    public Transform getSelectedCarTransform() {
        if (PPC.GetInt("Game Mode") != 3){
            switch (PPC.GetInt("Selected Car")) {
                case 1:
                    return transform.Find("Hummer");

                case 2:
                    return transform.Find("RollsRoyce");

                case 3:
                    return transform.Find("Muscle");

                case 4:
                    return transform.Find("Caminhonete");

                case 5:
                    return transform.Find("Impala");

                case 6:
                    return transform.Find("SportCar");

                case 7:
                    return transform.Find("BMW");

                case 8:
                    return transform.Find("Corvette");
            }
        }else{
            return findMultiplayerCar();
        }
        return null;
    }

    /// <summary>
    /// Same name table for an explicit id, with no game-mode check.
    /// </summary>
    public Transform getSelectedCarTransform(int id){
        switch (id){
            case 1:
                return transform.Find("Hummer");

            case 2:
                return transform.Find("RollsRoyce");

            case 3:
                return transform.Find("Muscle");

            case 4:
                return transform.Find("Caminhonete");

            case 5:
                return transform.Find("Impala");

            case 6:
                return transform.Find("SportCar");

            case 7:
                return transform.Find("BMW");

            case 8:
                return transform.Find("Corvette");
        }
        return null;
    }

    /// <summary>
    /// Reads the stored id without checking the game mode, so in mode 3 it returns the stored car's
    /// object even though Start did not activate it.
    /// </summary>
    public GameObject getSelectedCarObject() {
        switch (PPC.GetInt("Selected Car"))
        {
            case 1:
                return transform.Find("Hummer").gameObject;

            case 2:
                return transform.Find("RollsRoyce").gameObject;

            case 3:
                return transform.Find("Muscle").gameObject;

            case 4:
                return transform.Find("Caminhonete").gameObject;

            case 5:
                return transform.Find("Impala").gameObject;

            case 6:
                return transform.Find("SportCar").gameObject;

            case 7:
                return transform.Find("BMW").gameObject;

            case 8:
                return transform.Find("Corvette").gameObject;
        }
        return null;
    }

    public GameObject getSelectedCarObject(int id){
        switch (id)
        {
            case 1:
                return transform.Find("Hummer").gameObject;

            case 2:
                return transform.Find("RollsRoyce").gameObject;

            case 3:
                return transform.Find("Muscle").gameObject;

            case 4:
                return transform.Find("Caminhonete").gameObject;

            case 5:
                return transform.Find("Impala").gameObject;

            case 6:
                return transform.Find("SportCar").gameObject;

            case 7:
                return transform.Find("BMW").gameObject;

            case 8:
                return transform.Find("Corvette").gameObject;
        }
        return null;
    }

    /// <summary>
    /// Same lookup, but returns the CarRace component on the chosen child. The result is null when
    /// the id is outside 1 to 8 or the child has no such component.
    /// </summary>
    public CarRace getSelectedCarRace()
    {
        switch (PPC.GetInt("Selected Car"))
        {
            case 1:
                return transform.Find("Hummer").GetComponent<CarRace>();

            case 2:
                return transform.Find("RollsRoyce").GetComponent<CarRace>();

            case 3:
                return transform.Find("Muscle").GetComponent<CarRace>();

            case 4:
                return transform.Find("Caminhonete").GetComponent<CarRace>();

            case 5:
                return transform.Find("Impala").GetComponent<CarRace>();

            case 6:
                return transform.Find("SportCar").GetComponent<CarRace>();

            case 7:
                return transform.Find("BMW").GetComponent<CarRace>();

            case 8:
                return transform.Find("Corvette").GetComponent<CarRace>();
        }
        return null;
    }

    /// <summary>
    /// Only activates the matching child. Ids outside 1 to 8 do nothing, and other cars keep their
    /// current state.
    /// </summary>
    public void addSelectedCar(int id)
    {
        switch (id)
        {
            case 1:
                transform.Find("Hummer").gameObject.SetActive(true);
                break;

            case 2:
                transform.Find("RollsRoyce").gameObject.SetActive(true);
                break;

            case 3:
                transform.Find("Muscle").gameObject.SetActive(true);
                break;

            case 4:
                transform.Find("Caminhonete").gameObject.SetActive(true);
                break;

            case 5:
                transform.Find("Impala").gameObject.SetActive(true);
                break;

            case 6:
                transform.Find("SportCar").gameObject.SetActive(true);
                break;

            case 7:
                transform.Find("BMW").gameObject.SetActive(true);
                break;

            case 8:
                transform.Find("Corvette").gameObject.SetActive(true);
                break;
        }
    }

    private void enableCam() {
        // Assigning Transform.parent keeps the camera's world position and rotation, so it does
        // not snap to the car's origin.
        camera = transform.Find("Camera");
        if (PPC.GetInt("Game Mode") != 3)
        {
            switch (PPC.GetInt("Selected Car"))
            {
                case 1:
                    camera.parent = transform.Find("Hummer");
                    break;

                case 2:
                    camera.parent = transform.Find("RollsRoyce");
                    break;

                case 3:
                    camera.parent = transform.Find("Muscle");
                    break;

                case 4:
                    camera.parent = transform.Find("Caminhonete");
                    break;

                case 5:
                    camera.parent = transform.Find("Impala");
                    break;

                case 6:
                    camera.parent = transform.Find("SportCar");
                    break;

                case 7:
                    camera.parent = transform.Find("BMW");
                    break;

                case 8:
                    camera.parent = transform.Find("Corvette");
                    break;
            }
        }
        else
        {
            // If neither "Player1" nor "RemoteCar" exists, this assigns null and the camera
            // becomes a root object.
            camera.parent = findMultiplayerCar();
        }
    }
    
    
    /// <summary>
    /// Prefers "Player1" and returns "RemoteCar" only when "Player1" is absent; returns null when
    /// both are missing.
    /// </summary>
    private Transform findMultiplayerCar()
    {
        Transform multiplayerCar = transform.Find("Player1");
        return multiplayerCar != null ? multiplayerCar : transform.Find("RemoteCar");
    }

    /// <summary>
    /// Chains four lookups: the chosen car (or the multiplayer car in mode 3), its "PlayerArtists"
    /// child, that child's SelectedArtistControll, and its name-based artist lookup with the stored
    /// artist id. Using the name-based overload means the artist is still found after
    /// addSelectedArtist has destroyed the others.
    /// </summary>
    public Transform getPlayerArtist()
    {
        return getSelectedCarTransform().Find("PlayerArtists").GetComponent<SelectedArtistControll>().getSelectedArtistTransform(PPC.GetInt("Selected Artist"));
    }

    /// <summary>
    /// Checks fixed child names in order and returns the first one present, so a car with both
    /// "bandz" and "durk" returns "bandz". Returns null when none exist. Each name is looked up
    /// twice, once to test and once to return.
    /// </summary>
    public Transform getAIArtist(Transform car)
    {
        if (car.Find("bandz") != null)
        {
            return car.Find("bandz");
        }
        else if (car.Find("bibby") != null)
        {
            return car.Find("bibby");
        }
        else if (car.Find("durk") != null)
        {
            return car.Find("durk");
        }
        else if (car.Find("fresh") != null)
        {
            return car.Find("fresh");
        }
        else if (car.Find("hypno") != null)
        {
            return car.Find("hypno");
        }
        else if (car.Find("MT") != null)
        {
            return car.Find("MT");
        }
        
        return null;
    }

}
