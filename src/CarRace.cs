/*
 * Tracks one car's race progress through numbered waypoint triggers and turns it into a single
 * sortable progress value. It also puts the car back on the track when it is stuck, hits a "Limit"
 * trigger, skips waypoints or faces backwards. Start finds the HUD canvas and race objects and
 * sizes the per-slot arrays by the race's car count; outside network mode (game mode 3) the
 * player's car always uses slot 0 and an AI car finds its own slot, while in network mode the slot
 * whose Photon owner matches this car is used. OnTriggerEnter advances waypoint and lap state,
 * GetDistance folds that state into a progress number pushed to RaceScriptNew, and Update uses the
 * player's number to scale AI speed by difficulty. Race work in Update only runs once startRace is
 * true, and in network mode setStartRace must run before SetUpPosition, which must run before the
 * car finishes.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.Utility;
using System.Collections.Generic;
using eeGames.Actor;
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Attach this script as a parent of the car game object to track
/// lap and waypoint progress, and to support "just respawn" handling 
/// when you miss a waypoint.
/// The responsibility of this class is to:
///  1. Determine the current waypoint of a car based on the the last waypoint that was triggered
///  2. Determine the current lap based on if the current waypoint is the initial waypoint in the race
///  3. Determine the remaining distance and facilitate sorting of cars into ascending order for comparison and
///   2. Determine the position of any respawn 
/// </summary>

public class CarRace : MonoBehaviour
{
    /// <summary>
    /// When false, Update skips checkVeryLowSpeed for the player car, so the stuck-car respawn does
    /// not happen.
    /// </summary>
    public bool controlable = true;
    /// <summary>
    /// The race's last waypoint, taken from RaceScriptNew in Start; it is every slot's respawn
    /// point until a waypoint is accepted.
    /// </summary>
    private Transform lastWaypoint;
    /// <summary>
    /// Per-slot index of the last accepted waypoint. It starts at waypointCount - 1, so the first
    /// crossing of waypoint 0 counts as the move into lap 1.
    /// </summary>
    public int[] currentWaypoint { get; set; } //Vertice Circuito atual
    [SerializeField]
    public int[] currentLap { get; set; } //Volta Circuito atual
    /// <summary>
    /// Seconds checkReverseWay has seen the car facing backwards; past 1 second the car is sent
    /// back to the race.
    /// </summary>
    private float wrongWayTime { get; set; }
    /// <summary>
    /// Per-slot seconds spent below speed 5; once this passes TimeToSpawn the car is respawned and
    /// the timer is cleared.
    /// </summary>
    private float[] time { get; set; }
    private float timeAfterFinish { get; set; }
    /// <summary>
    /// Last race position seen by animationArtistPosition, where a smaller number is a better
    /// place.
    /// </summary>
    private float currentPosition { get; set; }
    public bool startRace { get; set; }

    /// <summary>
    /// car is always this transform; playerCar is only assigned when this is the player's car.
    /// </summary>
    private Transform car, playerCar;
    private RaceScriptNew raceScript;
    private CarController carController;
    private Transform[] cars;
    [Range(0, 2)] public int competitiveSpeed;
    /// <summary>
    /// Seconds a car must stay below speed 5 before it is put back at its last waypoint.
    /// </summary>
    public float TimeToSpawn;

    private int waypointCount;

    private Text lap, lapTotal, wrongWay;
    private int totalLaps;
    public Transform lastLapSound;
    private Transform lastLapText;
    /// <summary>
    /// The weights make lap outrank waypoint and waypoint outrank distance within a segment: lap 2,
    /// waypoint 5, 30 units past it gives 20000 + 500 + 30 = 20530. This order holds while
    /// distances stay under 100 and waypoints under 100.
    /// </summary>
    private const int WAYPOINT_VALUE = 100;
    private const int LAP_VALUE = 10000;

    /// <summary>
    /// Static, so it is shared by every CarRace: successive respawns of any cars cycle through
    /// waypoint children 0, 1, 2, 3 and then back to 0.
    /// </summary>
    static int positionPlus = 0;

    /// <summary>
    /// Per-slot transform and rotation of the last accepted waypoint, used as the respawn target
    /// and the reference heading for wrong-way checks.
    /// </summary>
    private Transform[] currentWaypointPosition;
    private Quaternion[] currentWaypointRotation;

    //Multiplayer variable begin
    public float competitive1, competitive2, competitive3;
    public string PlayerName;
    private bool EndMultiplayer;
    //Multiplayer variable end

    public int MultiplayerPosition;

    /// <summary>
    /// For the player, its own progress clamped at 0; for an AI car, a copy of raceScript.distance,
    /// which the player's checkVeryLowSpeed writes.
    /// </summary>
    public float playerDistance;
    /// <summary>
    /// Becomes true once the player's lap count exceeds the total laps, and is read through
    /// getRaceState.
    /// </summary>
    private bool raceState;
    /// <summary>
    /// The player's driver model, only set for the player car; its Animator plays the reaction
    /// clips.
    /// </summary>
    private Transform artist;
    public bool jumper1;
    private bool jumper2;
    private float jumperTime;
    private Transform[] carChildren;
    /// <summary>
    /// Last child tagged "Target" found in Start, shown and hidden by handleWarning.
    /// </summary>
    private Transform warningSign;

    /// <summary>
    /// Value 3 selects the Photon network branches throughout; value 1 only matters for refreshing
    /// the lap total text.
    /// </summary>
    private int gameMode;
    private bool mine;
    /// <summary>
    /// 1, 2 or 3 select the AI speed table in Update; any other value leaves AI speed untouched.
    /// </summary>
    private int difficult;

    /// <summary>
    /// Network objects: NetworkCar is fetched by setStartRace, PositionDataSync is spawned once by
    /// SetUpPosition (SetUpEnable guards that), and both are used when the own car finishes.
    /// </summary>
    private PositionDataSync PositionDataSync;
    private NetworkCar NetworkCar;
    private bool SetUpEnable;
    private float speed;

    /// <summary>
    /// Needs a root object named "Canvas(Clone)" or "CanvasNew(Clone)" holding LapBar/Lap,
    /// LapBar/LapTotal, WrongWay and LastLapText; if none exists canvasTransform stays null and the
    /// Find calls below throw.
    /// </summary>
    public void Start()
    {
        // The true argument includes inactive children, so the warning sign is found even while
        // hidden.
        carChildren = gameObject.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in carChildren)
        {
            if (child.CompareTag("Target"))
            {
                warningSign = child;
            }
        }

        jumper1 = false;
        jumper2 = false;
        jumperTime = 0;

        Transform canvasTransform = null;

		// Only root objects are checked; if both canvas names exist, the last one enumerated wins.
		foreach(Transform t in GameObject.FindObjectsOfType<Transform>()){
			if(t.parent == null){
                if (t.name.Equals("Canvas(Clone)") || t.name.Equals("CanvasNew(Clone)"))
                {
                    canvasTransform = t;
				}
			}
		}
		lap=canvasTransform.Find("LapBar").Find("Lap").GetComponent<Text>();
		lapTotal=canvasTransform.Find("LapBar").Find("LapTotal").GetComponent<Text>();
		wrongWay = canvasTransform.Find("WrongWay").GetComponent<Text>();
		lastLapText = canvasTransform.Find("LastLapText");
		car = transform;
        // RaceScriptNew sits on the hierarchy root and supplies the car list, the waypoint data
        // and the shared distance table.
        raceScript = transform.root.gameObject.GetComponent<RaceScriptNew>();
        cars = raceScript.getCars();
		carController = transform.GetComponent<CarController>();
		lastWaypoint = raceScript.getLastWaypoint();
		waypointCount = raceScript.getWaypointCount();

        gameMode = PPC.GetInt("Game Mode");
        difficult = PPC.GetInt("Difficult");
        // In network mode the car's grandparent must carry a PhotonView; mine tells whether this
        // client owns the car.
        if (gameMode == 3)
            mine = car.parent.parent.GetComponent<PhotonView>().isMine;

        totalLaps = transform.root.gameObject.GetComponent<RacesConstantsScript>().getTotalLaps();
		lapTotal.text=totalLaps.ToString();

		playerDistance = 0;
		timeAfterFinish = 0;
		time = new float[cars.Length];
		for(int i=0;i<cars.Length;i++){
			time[i]=0f;
		}
		// Every array below has one entry per car in the race, indexed by the same slot number
		// used in OnTriggerEnter and GetDistance.
		currentWaypoint = new int[cars.Length];
		for(int i=0;i<cars.Length;i++){
			currentWaypoint[i]=waypointCount-1;
		}
		currentLap=new int[cars.Length];
		for(int i=0;i<cars.Length;i++){
			currentLap[i]=0;
		}
		currentWaypointPosition = new Transform[cars.Length];
		for(int i=0;i<cars.Length;i++){
			currentWaypointPosition[i]=lastWaypoint;
		}
		currentWaypointRotation = new Quaternion[cars.Length];
        for(int i=0;i<cars.Length;i++){
			currentWaypointRotation[i]=lastWaypoint.rotation;
		}

		// Passes the number of children under the root "Cenario" object's Essentials/UICircuit to
		// the progress tracker.
		foreach(Transform t in GameObject.FindObjectsOfType<Transform>()){
			if(t.parent == null){
				if(t.name.Equals("Cenario")){
					transform.GetComponent<WaypointProgressTracker>().startWaypointDistance(t.Find("Essentials").Find("UICircuit").childCount);
				}
			}
		}

		// Only the player's car gets the driver model and playerCar, which the animation methods
		// and the win check rely on.
		if (RaceScriptNew.isPlayerCar (car.name))
        {
            artist = raceScript.getPlayerArtist();
            playerCar = transform;
        }
    }

    private void Update()
    {
        if (startRace)
        {
            // Pushes this car's progress value into RaceScriptNew before positions are compared
            // below.
            GetDistance();
            for (int i = 0; i < cars.Length; i++)
            {
                // The player's check does not depend on i, so the player's car always takes this
                // branch at i = 0 and leaves the loop.
                if (RaceScriptNew.isPlayerCar(car.name))
                {
                    if (gameMode == 3)
                    {
                        if (mine)
                            lapTotal.text = totalLaps + string.Empty;
                    }
                    else if (gameMode == 1)
                    {
                        lapTotal.text = totalLaps + string.Empty;
                    }

                    if (controlable)
                    {
                        // Keeps raceScript.distance current for the AI cars and handles the
                        // player's stuck respawn.
                        checkVeryLowSpeed(speed);
                    }
                    animationArtistPosition();
                    break;
                }
                else if (car.Equals(cars[i]))
                {
                    // distance - playerDistance is positive when this AI car is ahead of the
                    // player.
                    playerDistance = raceScript.distance;
                    float distance = GetDistance();
                    // AI cars slow down when well ahead and speed up when behind. At difficulty 1:
                    // 45 ahead gives 0.3, 20 ahead 0.85, level gives 0.9, and 8 behind (difference
                    // -8) gives 1.05.
                    switch (difficult)
                    {
                        case 1:
                            if (distance - playerDistance > 30)
                            {
                                carController.setCompetitiveSpeed(0.3f);
                            }
                            else if (distance - playerDistance > 10)
                            {
                                carController.setCompetitiveSpeed(0.85f);
                            }
                            else if (distance - playerDistance > -5)
                            {
                                carController.setCompetitiveSpeed(0.90000004f);
                            }
                            else
                            {
                                carController.setCompetitiveSpeed(1.05f);
                            }
                            break;
                        // At difficulty 2 the bands are wider: more than 60 ahead gives 0.5, more
                        // than 20 gives 0.9, above -10 gives 0.95, otherwise 1.
                        case 2:
                            if (distance - playerDistance > 60)
                            {
                                carController.setCompetitiveSpeed(0.5f);
                            }
                            else if (distance - playerDistance > 20)
                            {
                                carController.setCompetitiveSpeed(0.90000004f);
                            }
                            else if (distance - playerDistance > -10)
                            {
                                carController.setCompetitiveSpeed(0.95000005f);
                            }
                            else
                            {
                                carController.setCompetitiveSpeed(1f);
                            }
                            break;
                        // At difficulty 3 the result is 1 when more than 30 ahead and 1.1 in every
                        // other case, because both later branches set 1.1.
                        case 3:
                            if (distance - playerDistance > 90)
                            {
                                carController.setCompetitiveSpeed(1f);
                            }
                            else if (distance - playerDistance > 30)
                            {
                                carController.setCompetitiveSpeed(1f);
                            }
                            else if (playerDistance - distance > -15)
                            {
                                carController.setCompetitiveSpeed(1.1f);
                            }
                            else
                            {
                                carController.setCompetitiveSpeed(1.1f);
                            }
                            break;
                    }
                    speed = carController.getSpeed();
                    // AI stuck handling: after TimeToSpawn seconds below speed 5 the car goes back
                    // to its slot's last waypoint, and driving is switched off on its
                    // CarAIControl.
                    if (speed < 5F)
                    {
                        time[i] = time[i] + Time.deltaTime;
                        if (time[i] > TimeToSpawn)
                        {
                            setCarPosition(currentWaypointRotation[i].eulerAngles.y, currentWaypointPosition[i], true);
                            transform.rotation = currentWaypointRotation[i];
                            time[i] = 0;
                            car.GetComponent<CarAIControl>().setDriving(false);
                        }
                    }
                    else
                    {
                        time[i] = 0;
                    }
                    break;
                }
            }

            // Plays the win clip when the player has gone past the final lap and holds first
            // place; animationWin itself keeps a running clip from being restarted.
            if (getTotalLaps() < getCurrentPlayerLap() && raceScript.getCarPosition(playerCar) == 1)
            {
                animationWin();
            }

            if (getTotalLaps() < getCurrentPlayerLap())
            {
                raceState = true;
            }
        }

        //Fix to Animatior keep hands positions
        if ((raceScript.getPlayerArtist().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("dirigindo")) && raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.leftArmMapping.weight == 0)
        {
            // The reaction clips set the arm weights to 0; once the animator is back in
            // "dirigindo", WeightOn restores hand IK. This check runs even before the race starts.
            StartCoroutine(WeightOn());
        }
    }

    /// <summary>
    /// Waits one second, then turns both HandPosers back on and sets both arm mappings to weight 1,
    /// undoing what the animation methods switch off.
    /// </summary>
    private IEnumerator WeightOn()
    {
        yield return new WaitForSeconds(1);
        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().references.rightHand.GetComponent<RootMotion.FinalIK.HandPoser>().enabled = true;
        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().references.leftHand.GetComponent<RootMotion.FinalIK.HandPoser>().enabled = true;
        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.leftArmMapping.weight = 1;
        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.rightArmMapping.weight = 1;
    }

    /// <summary>
    /// Looks up the yaw of the waypoint after slot 0's current one. If the current waypoint is the
    /// last (index + 1 equals the child count), it wraps to child 0; otherwise it finds the child
    /// whose tag parses to index + 1. A non-numeric tag makes int.Parse throw, and 0 is returned
    /// when nothing matches.
    /// </summary>
    private float getRotationByNextWaypointPoint(int waypointPoint)
    {
        Transform tr = raceScript.getUICircuit();

        for (int i = 0; i < tr.childCount; i++)
        {
            if ((currentWaypoint[0] + 1) == tr.childCount)
            {
                return tr.GetChild(0).eulerAngles.y;
            }

            if ((currentWaypoint[0] + 1) == int.Parse(tr.GetChild(i).tag))
            {
                return tr.GetChild(i).eulerAngles.y;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same lookup as the rotation method but returns the position: with 12 children and current
    /// waypoint 11 it returns child 0, and with current 4 it returns the child tagged "5".
    /// Vector3.zero is returned when nothing matches.
    /// </summary>
    private Vector3 getPositionByNextWaypointPoint(int waypointPoint)
    {
        Transform tr = raceScript.getUICircuit();

        for (int i = 0; i < tr.childCount; i++)
        {
            if ((currentWaypoint[0] + 1) == tr.childCount)
            {
                return tr.GetChild(0).position;
            }

            if ((currentWaypoint[0] +1) == int.Parse(tr.GetChild(i).tag))
            {
                return tr.GetChild(i).position;
            }
        }
        return new Vector3();
    }

    //Metodo para execução da animação do pit de ganhar corrida
    public void animationWin()
	{
		// All driver animations are skipped when the "Graphic" setting is 4.
		if(PPC.GetInt("Graphic")!=4){
	        if (RaceScriptNew.isPlayerCar(car.name))
	        {
                // A new clip starts only once the current state's normalizedTime has reached 1,
                // one whole play, so a clip that is still running is not cut off.
                if (!(1 > artist.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime))
                {
                    // Hand IK is released so the clip moves the arms freely; the check in Update
                    // turns it back on later.
                    raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().references.rightHand.GetComponent<RootMotion.FinalIK.HandPoser>().enabled = false;
                    raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().references.leftHand.GetComponent<RootMotion.FinalIK.HandPoser>().enabled = false;
                    raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.leftArmMapping.weight = 0;
                    raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.rightArmMapping.weight = 0;
                    artist.GetComponent<Animator>().Play("comemorando");
                }
            }
        }
	}

    //Metodo para execução da animação de perder a corrida
    public void animationCrash()
    {
		if(PPC.GetInt("Graphic")!=4){
	        if (RaceScriptNew.isPlayerCar(car.name))
	        {
	            if (!(1 > artist.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime))
	            {
                    raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().references.rightHand.GetComponent<RootMotion.FinalIK.HandPoser>().enabled = false;
                    raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().references.leftHand.GetComponent<RootMotion.FinalIK.HandPoser>().enabled = false;
                    raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.leftArmMapping.weight = 0;
                    raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.rightArmMapping.weight = 0;
                    artist.GetComponent<Animator>().Play("dano");
                }
            }
        }
    }

    //Metodo para execução da animação do pit de mudanca de posição
    public void animationArtistPosition()
    {
		if(PPC.GetInt("Graphic")!=4){
	        // Race positions count up from 1 for the leader, so a drop in the number means the car
	        // moved up.
	        float newPosition = raceScript.getCarPosition(car);
	        // Moved up, for example from 3 to 2. The new position is only recorded while the
	        // driver model exists, even if the clip could not start yet.
	        if (currentPosition > newPosition)
	        {
	            if (artist != null)
	            {
	                if (!(1 > artist.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime))
	                {
                        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().references.rightHand.GetComponent<RootMotion.FinalIK.HandPoser>().enabled = false;
                        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().references.leftHand.GetComponent<RootMotion.FinalIK.HandPoser>().enabled = false;
                        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.leftArmMapping.weight = 0;
                        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.rightArmMapping.weight = 0;
                        artist.GetComponent<Animator>().Play("joinha1");
	                }
                    currentPosition = newPosition;
                }
	        }
	        else if (currentPosition < newPosition && PPC.GetInt("Graphic")!=4)
	        {
                // Fell back, for example from 2 to 4. The position is recorded before the clip
                // check; because currentPosition starts at 0, the first call with any real
                // position also comes here.
                currentPosition = newPosition;
	            if (artist != null)
	            {
	                if (!(1 > artist.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime))
	                {
                        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().references.rightHand.GetComponent<RootMotion.FinalIK.HandPoser>().enabled = false;
                        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().references.leftHand.GetComponent<RootMotion.FinalIK.HandPoser>().enabled = false;
                        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.leftArmMapping.weight = 0;
                        raceScript.getPlayerArtist().GetComponent<RootMotion.FinalIK.FullBodyBipedIK>().solver.rightArmMapping.weight = 0;
                        artist.GetComponent<Animator>().Play("curtindo");
	                }
	            }
            }
        }
    }

    //Metodo para verificar se o carro está no caminho correto
    public void checkReverseWay()
    {
        // Adding 360 puts the car's yaw in the range 360 to 720 so it can be compared with the
        // window limits, which are also lifted above 360.
        float angle = car.rotation.eulerAngles.y + 360;
        // The wrong-way window is the reverse of slot 0's waypoint heading plus or minus 50
        // degrees. For waypoint yaw 0 it is 490 to 590, meaning car yaw 130 to 230: a car at yaw
        // 180 gives 540 and is flagged.
        float limitPositive = ((currentWaypointRotation[0].eulerAngles.y + 180 + 50) > 360) ? (currentWaypointRotation[0].eulerAngles.y + 180 + 50) : (currentWaypointRotation[0].eulerAngles.y + 180 + 50 + 360);
        float limitNegative = ((currentWaypointRotation[0].eulerAngles.y + 180 - 50) > 360) ? (currentWaypointRotation[0].eulerAngles.y + 180 - 50) : (currentWaypointRotation[0].eulerAngles.y + 180 - 50 + 360);
        // When only the lower limit needed lifting, the window wraps past 360. For waypoint yaw
        // 170 the limits are 400 and 660, so the upper limit becomes 760, covering car yaw 300 to
        // 40. A car at yaw 20 gives 380, and 380 + 360 = 740 falls inside.
        if (limitPositive < limitNegative)
        {
            limitPositive += 360;
        }
        // A window that ends above 720 is matched one turn up too.
        if (((angle > limitNegative) && (angle < limitPositive)) || ((angle + 360 > limitNegative) && (angle + 360 < limitPositive)))
        {
            wrongWay.text = "Wrong way!!!";
            wrongWayTime = wrongWayTime + Time.deltaTime;
            // Facing backwards for more than one continuous second clears the message and puts the
            // player back at the last waypoint.
            if (wrongWayTime > 1F)
            {
                wrongWay.text = string.Empty;
                backToRace();
                wrongWayTime = 0F;
            }
        }
        else
        {
            wrongWay.text = string.Empty;
            wrongWayTime = 0F;
        }
    }
	/// <summary>
	/// Works on slot 0 only. GetDistance is called twice here, and each call also pushes the
	/// player's value into RaceScriptNew.
	/// </summary>
	public void checkVeryLowSpeed (float speed){
		playerDistance = (GetDistance()>0)?GetDistance():0;
		// AI cars read this value in Update as the player's progress for their speed bands.
		raceScript.distance = playerDistance;
		speed = car.GetComponent<CarController>().getSpeed();
		// While a car skill reports active time, low speed does not count toward a respawn.
		if (speed < 5F && !transform.GetComponent<CarSkills>().getSkillTimeActive())
		{
			time[0] = time[0] + Time.deltaTime; 
			if (time[0] > TimeToSpawn)
			{
				setCarPosition(currentWaypointRotation[0].eulerAngles.y, currentWaypointPosition[0], true);
				transform.rotation = currentWaypointRotation[0];
				time[0] = 0;
			}
		}else{
			time[0]=0F;
		}
	}
	/// <summary>
	/// Puts slot 0 back at its last accepted waypoint with that waypoint's rotation, clears the
	/// stuck timer and stops the car.
	/// </summary>
	public void backToRace(){
		setCarPosition(currentWaypointRotation[0].eulerAngles.y, currentWaypointPosition[0], true);
        transform.rotation = currentWaypointRotation[0];
		time[0] = 0;
        car.GetComponent<CarController>().StopCar();
	}

	/// <summary>
	/// Runs once, and only for the client's own car in network mode. NetworkCar is assigned in
	/// setStartRace, so that must be called first or this throws.
	/// </summary>
	public void SetUpPosition(){
        if (gameMode == 3 && NetworkCar.photonView.isMine && !SetUpEnable)
        {
            SetUpEnable = true;
            // The synced object is created over the network and named after this car so each car
            // gets its own one; it is later used to report the finishing position.
            GameObject obj = PhotonNetwork.Instantiate("PositionDataSync", Vector3.zero, Quaternion.identity, 0);
			
            obj.name = "PositionDataSync" + transform.name;
            PositionDataSync = obj.GetComponent<PositionDataSync>();
            PositionDataSync.PlayerName = PlayerName;
        }
    }
	

	/// <summary>
	/// In network mode the NetworkCar is looked up on the grandparent and told to set the player
	/// name before the flag is set. If car is still null (Start has not run), the CarController is
	/// not told.
	/// </summary>
	public void setStartRace(bool startRace){
		if(gameMode == 3)
        {
            NetworkCar = transform.parent.parent.GetComponent<NetworkCar>();
            NetworkCar.SetPlayerName();
		}
		this.startRace=startRace;
		if(car){
			car.GetComponent<CarController> ().setStartRace(startRace);
		}
	}

	//Metodo que faz a troca de posição do carro caso o mesmo tenha ido fora da pista
	private void setCarPosition(float rotation, Transform currentWaypointPosition, bool withPositionPlus)
	{
		// Reset before use, so the indices used are 0 to 3: four respawns in a row use children 0,
		// 1, 2, 3, and the fifth goes back to 0. The waypoint therefore needs at least four
		// children.
		positionPlus = (positionPlus > 3) ? 0 : positionPlus;
		// The target is the waypoint's world position plus the chosen child's local offset.
		// StartCoroutine runs reposition up to its yield at once, so callers that set rotation
		// next do so after the move.
		StartCoroutine(reposition(currentWaypointPosition.position + currentWaypointPosition.GetChild(positionPlus).localPosition));
		positionPlus++;
	}

	private IEnumerator reposition(Vector3 target)
	{
		// The body is made kinematic while it is moved so physics does not act on it during the
		// jump, then dynamic again.
		transform.GetComponent<Rigidbody>().isKinematic = true;
		transform.position = Vector3.MoveTowards(this.transform.position, target, Time.deltaTime * 50);
		// These three assignments overwrite x, y and z with the target, so the car ends exactly on
		// the target whatever MoveTowards produced.
		transform.position = new Vector3(target.x, transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, target.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y, target.z);
        transform.GetComponent<Rigidbody>().isKinematic = false;
		for (int i = 0; i < cars.Length; i++)
			{
				if (car.Equals(cars[i]))
				{
					// Tells the progress tracker about the restored waypoint for the slot that
					// holds this exact car.
					transform.GetComponent<WaypointProgressTracker>().setProgressPoint(currentWaypoint[i],i);
				}
			}
			yield return new WaitForSeconds(0.1f);
	}

    //Metodo que faz a contagem das voltas do carro de acordo com o checkpoint que ele atravessou
    public void OnTriggerEnter(Collider other)
	{
        // Progress is only tracked when the race has more than one car; numeric tags mark
        // waypoints and "Limit" marks out-of-bounds areas.
        if (cars != null && cars.Length > 1) {
            for (int i = 0; i < cars.Length; i++)
            {
                if (gameMode != 3)
                {
                    // The player's car always finishes this branch at i = 0, so its waypoint, lap
                    // and respawn state live in slot 0.
                    if (RaceScriptNew.isPlayerCar(car.name))
                    {
                        string tag = other.gameObject.tag;
                        if (int.TryParse(tag, out int tagIn))
                        {
                            int previousWaypoint = currentWaypoint[i];
                            // A waypoint is accepted if it is the current one or up to 4 ahead, or
                            // if it wraps from the last to 0. With 20 waypoints and current 7,
                            // hitting 9 is accepted, while 12 or 5 are not; at 19, hitting 0 is
                            // accepted and adds a lap.
                            if (((tagIn >= currentWaypoint[i]) && (tagIn - currentWaypoint[i] <= 4)) || ((previousWaypoint == waypointCount - 1) && (tagIn == 0)))
                            {
                                currentWaypoint[i] = tagIn;
                                if ((currentWaypoint[i] == 0) && (previousWaypoint == (waypointCount - 1)))
                                {
                                    currentLap[i]++;
                                    // With 3 laps, successive wraps give laps 1, 2, 3 and 4. The
                                    // lap text shows 1 to 3, lap 3 plays the last-lap sound and
                                    // text, and lap 4 ends the race.
                                    if (currentLap[i] <= totalLaps)
                                    {
                                        lap.text = currentLap[i] + string.Empty;
                                        lap.GetComponent<Actor>().PerformActing();
                                    }

                                    if (currentLap[i] == totalLaps)
                                    {
                                        Instantiate(lastLapSound);
                                        lastLapText.gameObject.SetActive(true);
                                        lap.GetComponent<Actor>().PerformActing();
                                        lapTotal.GetComponent<Actor>().PerformActing();
                                    }

                                    if (currentLap[i] > totalLaps)
                                    {
                                        carController.setEndRace(true);
                                    }
                                }
                                currentWaypointPosition[i] = other.transform;
                                currentWaypointRotation[i] = other.transform.rotation;
                                break;
                            }
                            else
                            {
                                // A waypoint outside the accepted range, such as a skip of more
                                // than 4 or a backward one, sends the player back to its last
                                // accepted waypoint and stops the car.
                                setCarPosition(currentWaypointRotation[i].eulerAngles.y, currentWaypointPosition[i], true);
                                transform.rotation = currentWaypointRotation[i];
                                wrongWayTime = 0;
                                time[i] = 0;
                                carController.StopCar();
                                break;
                            }
                        }
                        else if (other.tag.Equals("Limit"))
                        {
                            setCarPosition(currentWaypointRotation[i].eulerAngles.y, currentWaypointPosition[i], true);
                            transform.rotation = currentWaypointRotation[i];
                            time[i] = 0;
                            carController.StopCar();
                            break;
                        }
                        // Triggers that are neither numeric nor "Limit" still end the loop for the
                        // player.
                        break;
                    }
                    else
                    {
                        // AI cars find their own slot by reference. Out-of-range waypoints are
                        // ignored for them instead of respawning, and lap changes do not touch the
                        // HUD.
                        if (car.Equals(cars[i]))
                        {
                            string tag = other.gameObject.tag;
                            if (int.TryParse(tag, out int tagIn))
                            {
                                int previousWaypoint = currentWaypoint[i];
                                if (((tagIn >= currentWaypoint[i]) && (tagIn - currentWaypoint[i] <= 4)) || ((previousWaypoint == waypointCount - 1) && (tagIn == 0)))
                                {
                                    // The tracker is told only when the waypoint index actually
                                    // changes, so touching the same waypoint again does not reset
                                    // its target.
                                    if (currentWaypoint[i] != tagIn)
                                    {
                                        transform.GetComponent<WaypointProgressTracker>().setLastPosition(tagIn, i);
                                    }
                                    currentWaypoint[i] = tagIn;
                                    if ((currentWaypoint[i] == 0) && (previousWaypoint == (waypointCount - 1)))
                                    {
                                        currentLap[i]++;
                                    }
                                    currentWaypointPosition[i] = other.transform;
                                    currentWaypointRotation[i] = other.transform.rotation;
                                    break;
                                }
                            }
                            else if (other.tag.Equals("Limit"))
                            {
                                setCarPosition(currentWaypointRotation[i].eulerAngles.y, currentWaypointPosition[i], true);
                                transform.rotation = currentWaypointRotation[i];
                                time[i] = 0;
                                carController.StopCar();
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Network mode: the slot is the one whose grandparent PhotonView has the same
                    // owner id as this car's.
                    if (car.parent.parent.GetComponent<PhotonView>() && cars[i])
                    {
                        int carOwner = car.parent.parent.GetComponent<PhotonView>().ownerId;
                        int slotOwner = cars[i].parent.parent.GetComponent<PhotonView>().ownerId;

                        if (carOwner == slotOwner)
                        {
                            string tag = other.gameObject.tag;
                            if (int.TryParse(tag, out int tagIn))
                            {
                                int previousWaypoint = currentWaypoint[i];
                                if (((tagIn >= currentWaypoint[i]) && (tagIn - currentWaypoint[i] <= 4)) || ((previousWaypoint == waypointCount - 1) && (tagIn == 0)))
                                {
                                    currentWaypoint[i] = tagIn;
                                    if ((currentWaypoint[i] == 0) && (previousWaypoint == (waypointCount - 1)))
                                    {
                                        currentLap[i]++;
                                        // Only the owning client updates its HUD for this car, but
                                        // every client counts the lap and handles the finish.
                                        if (car.parent.parent.GetComponent<PhotonView>().isMine)
                                        {
                                            if (currentLap[i] <= totalLaps)
                                            {
                                                lap.text = currentLap[i] + string.Empty;
                                                lap.GetComponent<Actor>().PerformActing();
                                            }
                                            if (currentLap[i] == totalLaps)
                                            {
                                                Instantiate(lastLapSound);
                                                if (car.parent.parent.GetComponent<PhotonView>().isMine)
                                                {
                                                    lastLapText.gameObject.SetActive(true);
                                                }
                                                lap.GetComponent<Actor>().PerformActing();
                                                lapTotal.GetComponent<Actor>().PerformActing();
                                            }
                                        }
                                        if (currentLap[i] > totalLaps)
                                        {
                                            carController.setEndRace(true);
                                            Transform checker = transform.Find("AISupportPoint");
                                            // The finishing car's progress value gets a bonus by
                                            // current place: first +80, second +60, third +40,
                                            // fourth +20, lower places none. For example, second
                                            // place with 40530 is stored as 40590.
                                            float distance = (checker.position - currentWaypointPosition[i].position).magnitude + (currentWaypoint[i] * WAYPOINT_VALUE) + (currentLap[i] * LAP_VALUE);
                                            switch (raceScript.getCarPosition(car))
                                            {
                                                case 1:
                                                    raceScript.setDistanceRace(distance + 80, i);
                                                    break;
                                                case 2:
                                                    raceScript.setDistanceRace(distance + 60, i);
                                                    break;
                                                case 3:
                                                    raceScript.setDistanceRace(distance + 40, i);
                                                    break;
                                                case 4:
                                                    raceScript.setDistanceRace(distance + 20, i);
                                                    break;
                                            }

                                            // The own car reports its finish once; with two
                                            // players already ranked, MultiplayerPosition becomes
                                            // 3. PositionDataSync must exist, so SetUpPosition has
                                            // to have run.
                                            if (NetworkCar.photonView.isMine && !EndMultiplayer)
                                            {
                                                EndMultiplayer = true;
                                                MultiplayerPosition = CompetitionRank.RankList.Count + 1;
                                                PositionDataSync.SetPlayerPosition();
                                            }
                                        }
                                    }
                                    // The accepted waypoint becomes the respawn point and the
                                    // reference heading for this slot.
                                    currentWaypointPosition[i] = other.transform;
                                    currentWaypointRotation[i] = other.transform.rotation;
                                    break;
                                }
                            }
                            else if (other.tag.Equals("Limit"))
                            {
                                setCarPosition(currentWaypointRotation[i].eulerAngles.y, currentWaypointPosition[i], true);
                                transform.rotation = currentWaypointRotation[i];
                                time[i] = 0;
                                carController.StopCar();
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

	//Metodo que calcula a distancia do carro até o final da corrida de acordo com a quantidade de checkpoints ultrapassados
	public float GetDistance ()
	{
        for (int i = 0; i < cars.Length; i++)
        {
            if (gameMode != 3)
            {
                if (RaceScriptNew.isPlayerCar(car.name))
                {
					// The player's reference point is "WaypointTargetObject" under the fourth
					// child. Lap 1, waypoint 3 and 25 units away gives 10325, stored as 10339.2
					// while 10325 is returned.
					Transform checker = transform.GetChild(3).Find("WaypointTargetObject");
                    float distance = (checker.position - currentWaypointPosition[i].position).magnitude + currentWaypoint[i] * WAYPOINT_VALUE + currentLap[i] * LAP_VALUE;
                    raceScript.setDistanceRace(distance + 14.2f, i);
                    return distance;
                }
                else
                {
                    // AI slots are matched by name here, and their values are stored without any
                    // added offset.
                    if (car.name.Equals(cars[i].name))
                    {
						Transform checker = transform.Find("AISupportPoint");
                        float distance = (checker.position - currentWaypointPosition[i].position).magnitude + currentWaypoint[i] * WAYPOINT_VALUE + currentLap[i] * LAP_VALUE;
						raceScript.setDistanceRace(distance, i);
                        return distance;
                    }
                }
            }
            else
            {
                if (cars[i])
                {
                    int carOwner = car.parent.parent.GetComponent<PhotonView>().ownerId;
                    int slotOwner = cars[i].parent.parent.GetComponent<PhotonView>().ownerId;

                    if (carOwner == slotOwner)
                    {
						// In network mode the stored value gets 30 added, while the raw value is
						// returned.
						Transform checker = transform.GetChild(3).Find("WaypointTargetObject");
						float distance = (checker.position - currentWaypointPosition[i].position).magnitude + currentWaypoint[i] * WAYPOINT_VALUE + currentLap[i] * LAP_VALUE;
						raceScript.setDistanceRace(distance + 30, i);
						return distance;
                    }
                }
            }
        }
        return 0;
    }

	/// <summary>
	/// These getters all read slot 0, the player's slot outside network mode.
	/// </summary>
	public int getCurrentPlayerLap(){
		return currentLap[0];
	}
	public int getCurrentWaypoint(){
		return currentWaypoint[0];
	}
	public int getTotalLaps(){
		return totalLaps;
	}
	public bool getRaceState(){
		return raceState;
	}

    /// <summary>
    /// Showing starts or restarts the 10-second hide timer; hiding switches the sign off at once.
    /// </summary>
    public void handleWarning(bool show)
    {
        if (show)
        {
            warningSign.gameObject.SetActive(true);
            // The warning sign hides itself 10 seconds after the last call: each call replaces
            // the earlier timer.
            if (warningTimer != null)
                StopCoroutine(warningTimer);
            warningTimer = StartCoroutine(WaitABit());
        }
        else
        {
            warningSign.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Handle to the pending WaitABit run, kept so a new show can cancel it.
    /// </summary>
    Coroutine warningTimer;

    /// <summary>
    /// Hides the warning sign after 10 seconds unless handleWarning replaces this timer first.
    /// </summary>
    IEnumerator WaitABit()
    {
        yield return new WaitForSeconds(10);
        warningSign.gameObject.SetActive(false);
    }
}
