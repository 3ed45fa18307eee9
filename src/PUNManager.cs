/*
 * Coordinates a race start across Photon clients. On start, each client spawns its own networked
 * car and tells every peer it has loaded. While loading, the master client waits until every
 * player has loaded or 30 seconds pass, then tells all peers to enter the ready phase and run the
 * starter. Once SetRaceReady supplies the race script, the client broadcasts that it is ready. The
 * master then waits for all players to be ready, or for another 30 seconds, and sends everyone a
 * shared countdown start time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon;

public class PUNManager: PunBehaviour
{
    private StarterScript starter;
    public GameObject cameraInitial;
    private int loadedPlayers = 0;
    private int readyPlayers = 0;
    private float raceTime = 0.0f;
    private RaceState state = RaceState.PRE_LOAD;
    private RaceScriptNew raceScriptNew;

    public enum RaceState
    {
        PRE_LOAD,       // Waiting for players to load
        PRE_START,      // Loading finished, waiting to start race
        COUNTDOWN,      // Countdown is ongoing
        RACING,         // Race is ongoing
        FINISHED
    }


    private void Start()
    {
        starter = transform.parent.GetComponent<StarterScript>();
        CreateCar();
        photonView.RPC("ConfirmLoad", PhotonTargets.All);
    }

    private void Update()
    {
        // Counts from this client's scene start, and again from the start of the ready phase, so
        // each peer's 30 second timeouts are measured locally.
        raceTime += Time.deltaTime;
        switch (state){
            case RaceState.PRE_LOAD:
                if (PhotonNetwork.isMasterClient) {
                    CheckLoadedPlayers();
                }
                break;
            case RaceState.PRE_START:
                if (PhotonNetwork.isMasterClient)
                {
                    CheckReadyPlayers();
                }
                break;
        }
    }

    public void SetRaceReady(RaceScriptNew raceScriptNew) {
        this.raceScriptNew = raceScriptNew;
        photonView.RPC("ConfirmReady", PhotonTargets.All);
    } 

    private void CheckLoadedPlayers()
    {
        bool noWait = raceTime >= 30;
        // Compares the ConfirmLoad count against the current room size, so a player who leaves
        // lowers the target.
        bool allLoaded = loadedPlayers == PhotonNetwork.playerList.Length;
        if (noWait || allLoaded)
        {
            photonView.RPC("RunStarter", PhotonTargets.All);
        }
    }

    private void CheckReadyPlayers()
    {
        bool noWait = raceTime >= 30;
        bool allReady = readyPlayers == PhotonNetwork.playerList.Length;
        if (noWait || allReady)
        {
            // Set before the RPC because AllViaServer returns the call to the master only later,
            // and this stops Update from sending StartCountdown again each frame.
            state = RaceState.COUNTDOWN;
            // Uses the shared server clock, so if the server time is 100.0, every peer counts down
            // to 103.0 however late the message arrives.
            photonView.RPC("StartCountdown", PhotonTargets.AllViaServer, PhotonNetwork.time + 3);
        }
    }

    private void CreateCar()
    {
        int carNumber = 1;
        // Any stored value outside 1–8, including an unset key that reads as 0, keeps car 1.
        switch (PlayerPrefs.GetInt("Selected Car")) {
            case 1:
                carNumber = 1;
                break;
            case 2:
                carNumber = 2;
                break;
            case 3:
                carNumber = 3;
                break;
            case 4:
                carNumber = 4;
                break;
            case 5:
                carNumber = 5;
                break;
            case 6:
                carNumber = 6;
                break;
            case 7:
                carNumber = 7;
                break;
            case 8:
                carNumber = 8;
                break;
        }
        // Builds a resource path such as "Cars/PlayerCar3" and spawns it for all peers.
        GameObject car = PhotonNetwork.Instantiate("Cars/PlayerCar"+ carNumber, Vector3.zero, Quaternion.identity, 0);
        car.name = "Player1";
    }

    [PunRPC]
    public void ConfirmLoad()
    {
        loadedPlayers++;
    }

    [PunRPC]
    public void ConfirmReady()
    {
        readyPlayers++;
    }

    [PunRPC]
    public void RunStarter()
    {
        state = RaceState.PRE_START;
        // The ready phase gets its own 30 seconds, however long loading took.
        raceTime = 0;
        starter.RunRaceScript();
    }

    [PunRPC]
    public void StartCountdown(double startTimestamp)
    {
        state = RaceState.COUNTDOWN;
        raceScriptNew.StartCountdown(startTimestamp);
    }

    /// <summary>
    /// True only after SetRaceReady has supplied a race script.
    /// </summary>
    public bool IsReady()
    {
        return raceScriptNew != null;
    }
    public void destroyCamera()
    {
        // Clearing the field makes hasCamera report false afterwards.
        Destroy(this.cameraInitial);
        this.cameraInitial = null;
    }
    public bool hasCamera()
    {
        return this.cameraInitial != null;
    }

}
