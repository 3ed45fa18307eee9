/*
 * Resolves the car and performer figure the player uses and identifies the figures on rival cars.
 * getPlayerCar and initPlayerArtist read the ids stored under Selected Car and Selected Artist in
 * PPC, writing a nonzero default when the stored id is 0. They hand those ids to the
 * SelectedCarControll on playerCars and to the SelectedArtistControll under the car's
 * PlayerArtists child, and the other lookups call getPlayerCar again each time.
 */
using UnityEngine;

public class CarsArtistsScript : MonoBehaviour {

    public Transform playerCars;
    public Transform carAI1;
    public Transform carAI2;
    public Transform carAI3;
    public Transform carAI4;
    public Transform carAI5;

    public int carDefault;
    public int artistDefault;

    Transform[] artists;
    // Use this for initialization
    void Start()
    {
    }

    public Transform getPlayerCar()
    {
        // A stored 0 counts as no choice, and a carDefault left at 0 is raised to 1, so the value
        // written is never 0.
        if (PPC.GetInt("Selected Car") == 0)
        {
            if (carDefault == 0)
            {
                carDefault = 1;
            }
            PPC.SetInt("Selected Car", carDefault);
        }
        // addSelectedCar runs on every call, not only the first, before the selected car's
        // transform is returned.
        playerCars.GetComponent<SelectedCarControll>().addSelectedCar(PPC.GetInt("Selected Car"));
        return playerCars.GetComponent<SelectedCarControll>().getSelectedCarTransform();
    }

    public void initPlayerArtist()
    {
        if (PPC.GetInt("Selected Artist") == 0)
        {
            if (artistDefault == 0)
            {
                artistDefault = 1;
            }
            PPC.SetInt("Selected Artist", artistDefault);
        }
        getPlayerCar().Find("PlayerArtists").GetComponent<SelectedArtistControll>().addSelectedArtist(PPC.GetInt("Selected Artist"));
    }

    public Transform[] getAllCars() {
        // The player car followed by carAI1 to carAI3.
        return new Transform[] { getPlayerCar(), carAI1, carAI2, carAI3 };
    }

    public Transform getPlayerArtist()
    {
        return getPlayerCar().Find("PlayerArtists").GetComponent<SelectedArtistControll>().getSelectedArtistTransform(PPC.GetInt("Selected Artist"));
    }

    public Transform getAIArtist(Transform car) {
        // Child names are tried in this fixed order and the first one present wins; null when none
        // is present.
        if (car.Find("bandz") != null)
            return car.Find("bandz");
        if (car.Find("bibby") != null)
            return car.Find("bibby");
        if (car.Find("durk") != null)
            return car.Find("durk");
        if (car.Find("fresh") != null)
            return car.Find("fresh");
        if (car.Find("hypno") != null)
            return car.Find("hypno");
        if (car.Find("MT") != null)
            return car.Find("MT");
        return null;
    }

    /// <summary>
    /// The performer figures by id, as SelectedArtistControll (ids 1 to 11) and, online,
    /// MSelectedArtistControll (ids 1 to 8) name them.
    /// </summary>
    static readonly string[][] artistFigures = {
        new[] { "Fatboy", "Adrien Broner", "tee_grizzley", "durk", "Mulher", "hypno", "chopsquad", "fredo_santana", "trae", "supreme", "Postmalone" },
        new[] { "Fatboy", "bandz", "snap dogg", "durk", "Mulher", "hypno", "chopsquad", "fredo_santana" }
    };

    /// <summary>
    /// The id of the performer a rival's car carries (getAIArtist); 0 when it carries none with an id.
    /// </summary>
    public int getAIArtistId(Transform car) {
        Transform artist = getAIArtist(car);
        if (artist == null)
            return 0;
        foreach (string[] figures in artistFigures) {
            // IndexOf gives -1 when the name is absent, so adding 1 yields a 1-based id or 0, and
            // the first table that holds the name wins: durk gives 4, bandz (only in the second
            // table) gives 2, and bibby, fresh and MT give 0.
            int id = System.Array.IndexOf(figures, artist.name) + 1;
            if (id > 0)
                return id;
        }
        return 0;
    }

    public bool isPlayerCar(Transform car)
    {
        // Matches seven fixed car names case-sensitively; the string overload below checks the
        // same list.
        return car.name.Equals("SportCar") || car.name.Equals("Impala") || car.name.Equals("Caminhonete") || car.name.Equals("Muscle") || car.name.Equals("RollsRoyce") || car.name.Equals("Hummer") || car.name.Equals("BMW");
    }
    public bool isPlayerCar(string name)
    {
        return name.Equals("SportCar") || name.Equals("Impala") || name.Equals("Caminhonete") || name.Equals("Muscle") || name.Equals("RollsRoyce") || name.Equals("Hummer") || name.Equals("BMW");
    }
}
