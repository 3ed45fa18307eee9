// The host's race scenes and race prefabs: the track root "Cenario" (route points, checkpoint and
// limit triggers, coins, pickups), the StarterScript object, and the Resources prefabs "Race" (race
// manager, the player's eight car models, three rivals) and "Canvas" (the race HUD). HostPhysics
// plays the physics engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;
using static Host;

/// <summary>Builders of the race scenes and the Race and Canvas prefabs.</summary>
public static class RaceScenes
{
	/// <summary>Route points and checkpoints around the track, an ellipse of these radii.</summary>
	public const int Checkpoints = 12;
	const float RadiusX = 150f, RadiusZ = 80f;
	public static readonly string[] artistNames = {
		"Fatboy", "Adrien Broner", "tee_grizzley", "durk", "Mulher", "hypno", "chopsquad", "fredo_santana", "trae", "supreme", "Postmalone"
	};
	static readonly string[] rivalArtists = { "bandz", "durk", "hypno" };
	static readonly string[] onlineArtistNames = { "Fatboy", "bandz", "snap dogg", "durk", "Mulher", "hypno", "chopsquad", "fredo_santana" };
	public const string OnlineScene = "SceneSouthGreenStreetNewMultiplayer";

	public static void register()
	{
		foreach (string scene in raceScenes)
			Engine.scenes[scene] = buildScene;
		Resources.register("Race", buildRace);
		for (int id = 1; id <= 8; id++) {
			string model = RaceScriptNew.playerCarNames[id - 1];
			Resources.register("Cars/PlayerCar" + id, () => networkCar(model));
		}
		Resources.register("PositionDataSync", () => {
			GameObject sync = node("PositionDataSync");
			sync.AddComponent<PhotonView>();
			sync.AddComponent<PositionDataSync>();
			return sync;
		});
		Resources.register("Canvas", buildCanvas);
	}

	/// <summary>An online car, Cars/PlayerCarN: the networked root with its PhotonView over "Body", which holds the car.</summary>
	static GameObject networkCar(string model)
	{
		GameObject root = node("NetworkCar");
		root.AddComponent<PhotonView>();
		root.AddComponent<NetworkCar>();
		GameObject car = buildCar(model, node("Body", root.transform).transform, Resources.Load<GameObject>("Sounds/Click").transform, true, true);
		car.transform.position = gridPosition(0);
		car.transform.rotation = trackHeading(0);
		return root;
	}

	/// <summary>The point of the track at angle t (radians), and the heading there.</summary>
	public static Vector3 trackPoint(float t) { return new Vector3(RadiusX * Mathf.Cos(t), 0, RadiusZ * Mathf.Sin(t)); }
	static Quaternion trackHeading(float t) { return Quaternion.Euler(0, Mathf.Atan2(-RadiusX * Mathf.Sin(t), RadiusZ * Mathf.Cos(t)) * Mathf.Rad2Deg, 0); }
	public static float checkpointAngle(int i) { return 2 * Mathf.PI * i / Checkpoints; }

	static void buildScene()
	{
		GameObject cenario = node("Cenario");
		cenario.AddComponent<HostPhysics>();
		Transform essentials = node("Essentials", cenario.transform).transform;
		Transform circuit = node("UICircuit", essentials).transform;
		Transform checkpoints = node("Checkpoints", essentials).transform;
		var chain = new List<Checkpoint>();
		for (int i = 0; i < Checkpoints; i++) {
			GameObject point = node("Point" + i, circuit);
			point.tag = i.ToString();
			point.transform.position = trackPoint(checkpointAngle(i));
			point.transform.rotation = trackHeading(checkpointAngle(i));
			GameObject checkpoint = node("Checkpoint" + i, checkpoints);
			checkpoint.tag = i.ToString();
			checkpoint.transform.position = point.transform.position;
			checkpoint.transform.rotation = point.transform.rotation;
			BoxCollider box = checkpoint.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(40, 10, 10);
			for (int s = 0; s < 4; s++)
				node("Spawn" + s, checkpoint.transform).transform.localPosition = new Vector3(-6 + 4 * s, 0, 0);
			chain.Add(checkpoint.AddComponent<Checkpoint>());
		}
		for (int i = 0; i < Checkpoints; i++)
			chain[i].next = chain[(i + 1) % Checkpoints];
		chain[0].isStartFinish = true;
		GameObject limit = node("Limit", essentials);
		limit.tag = "Limit";
		BoxCollider inside = limit.AddComponent<BoxCollider>();
		inside.isTrigger = true;
		inside.size = new Vector3(150, 10, 60);
		UnityEngine.Object.Instantiate(ItemPrefabs.load("AmmoPickup"), trackPoint(checkpointAngle(3) + 0.05f), Quaternion.identity, cenario.transform);
		UnityEngine.Object.Instantiate(ItemPrefabs.load("SpeedPickup"), trackPoint(checkpointAngle(9) + 0.05f), Quaternion.identity, cenario.transform);
		foreach (int i in new[] { 2, 5, 8 }) {
			GameObject coin = node("Coin" + i, cenario.transform);
			coin.tag = "Coin";
			coin.transform.position = trackPoint(checkpointAngle(i) + 0.1f);
			coin.AddComponent<SphereCollider>().isTrigger = true;
			coin.AddComponent<Rotationmoeda>();
		}
		TrackScenery.build(cenario.transform, Resources.Load<GameObject>("Sounds/Click").transform);
		GameObject starter = node("Starter");
		starter.AddComponent<StarterScript>();
		if (Engine.activeScene == OnlineScene) {
			// As after a match in the lobby: this machine hosts the room under the player's name.
			PhotonNetwork.playerName = PPC.GetString("PlayerName");
			UnityEngine.Networking.NetworkServer.active = PhotonNetwork.isMasterClient;
			GameObject manager = node("PUNManager", starter.transform);
			manager.AddComponent<PhotonView>();
			manager.AddComponent<PUNManager>().cameraInitial = node("InitialCamera");
			manager.GetComponent<PUNManager>().cameraInitial.AddComponent<Camera>();
			node("OtherClients").AddComponent<OtherClients>();
			GameObject barrier = node("NetworkBarrier");
			barrier.transform.position = trackPoint(0.3f);
			barrier.AddComponent<MBarrierController>();
		}
		RaceMusic.clipAndRadioPlayer();
		scenery();
	}

	/// <summary>Where car n (0 the player) waits at the start, just before the start and finish line.</summary>
	public static Vector3 gridPosition(int n) { return trackPoint(-0.12f + 0.03f * (n / 2)) + trackHeading(0) * new Vector3(n % 2 == 0 ? -4 : 4, 0, 0); }

	static GameObject buildRace()
	{
		GameObject race = node("Race");
		race.tag = "Race";
		RaceScriptNew raceScript = race.AddComponent<RaceScriptNew>();
		race.AddComponent<RacesConstantsScript>();
		CarsArtistsScript carsArtists = race.AddComponent<CarsArtistsScript>();
		Transform sound = Resources.Load<GameObject>("Sounds/Click").transform;

		GameObject playerCars = node("PlayerCars", race.transform);
		playerCars.AddComponent<SelectedCarControll>();
		carsArtists.playerCars = playerCars.transform;
		foreach (string model in RaceScriptNew.playerCarNames) {
			GameObject car = buildCar(model, playerCars.transform, sound, true);
			car.transform.position = gridPosition(0);
			car.transform.rotation = trackHeading(0);
			car.SetActive(false);
		}
		GameObject carCamera = node("Camera", playerCars.transform);
		carCamera.AddComponent<Camera>();
		carCamera.transform.position = gridPosition(0) + new Vector3(0, 3, 0);
		Transform[] rivals = new Transform[3];
		for (int i = 0; i < 3; i++) {
			GameObject car = buildCar("CarAI" + (i + 1), race.transform, sound, false);
			car.transform.position = gridPosition(i + 1);
			car.transform.rotation = trackHeading(0);
			rivals[i] = car.transform;
		}
		carsArtists.carAI1 = rivals[0];
		carsArtists.carAI2 = rivals[1];
		carsArtists.carAI3 = rivals[2];

		NarrativeScript narrative = node("Narrative", race.transform).AddComponent<NarrativeScript>();
		narrative.sound = narrative.sound2 = sound;
		GameObject front = node("FrontCamera", race.transform);
		front.AddComponent<Camera>();
		raceScript.frontCamera = front.AddComponent<FrontCamera>();
		inspector(raceScript.frontCamera, "rotationDamping", 3f);
		inspector(raceScript.frontCamera, "heightDamping", 2f);
		front.SetActive(false);
		return race;
	}

	/// <summary>
	/// A car: [0] body, [1]/[2] drift particles, [3] the tracker holding WaypointTargetObject,
	/// [4] particles with the tire smoke sound, [5] the model with its wheels, [6] AISupportPoint,
	/// [7] the missile warning sign, [8] its performers.
	/// </summary>
	static GameObject buildCar(string name, Transform parent, Transform sound, bool player, bool online = false)
	{
		GameObject car = node(name, parent);
		car.tag = "Car";
		// The drag stands for the wheels' grip, which takes up a push from outside.
		car.AddComponent<Rigidbody>().drag = 2f;
		BoxCollider body = car.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 0.5f, 0);
		body.size = new Vector3(2, 2, 4.5f);
		car.AddComponent<WeaponManager>();
		car.AddComponent<CarController>();
		CarRace carRace = car.AddComponent<CarRace>();
		carRace.lastLapSound = sound;
		carRace.TimeToSpawn = 3f;
		WaypointProgressTracker tracker = car.AddComponent<WaypointProgressTracker>();
		node("Body", car.transform);
		GameObject driftLeft = particles("DriftLeft", car.transform), driftRight = particles("DriftRight", car.transform);
		Transform mounts = node("Tracker", car.transform).transform;
		tracker.target = node("WaypointTargetObject", mounts).transform;
		node("Roof", mounts).transform.localPosition = new Vector3(0, 1.5f, 0);
		node("MissileLaunch", mounts).transform.localPosition = new Vector3(0, 2.5f, 1);
		GameObject smoke = node("TireSmoke", node("Particles", car.transform).transform);
		smoke.AddComponent<AudioSource>().clip = new AudioClip { name = "tiresmoke", length = 2f };
		smoke.GetComponent<AudioSource>().playOnAwake = false;
		smoke.AddComponent<SetEffectVolumeScript>();
		Transform model = node("Model", car.transform).transform;
		foreach (string part in new[] { "Chassis", "WheelFrontLeft", "WheelFrontRight", "WheelBackLeft", "WheelBackRight" })
			node(part, model);
		node("AISupportPoint", car.transform);
		GameObject warning = node("Warning", car.transform);
		warning.tag = "Target";
		warning.SetActive(false);
		GameObject hitBox = node("ColliderTrigger", node("HitBox", car.transform).transform);
		hitBox.tag = "ColliderTriggerCar";
		BoxCollider hits = hitBox.AddComponent<BoxCollider>();
		hits.isTrigger = true;
		hits.center = body.center;
		hits.size = body.size;
		hitBox.AddComponent<ColliderTriggerScript>().coughSound = sound;
		if (player) {
			CarSkills skills = car.AddComponent<CarSkills>();
			skills.skillPrefabs = Array.ConvertAll(ItemPrefabs.skills, ItemPrefabs.load);
			skills.explosion = ItemPrefabs.load("Explosion");
			GameObject impact = node("Impact", car.transform);
			impact.AddComponent<ParticleSystem>();
			AudioSource crash = impact.AddComponent<AudioSource>();
			crash.clip = new AudioClip { name = "impact", length = 1f };
			crash.playOnAwake = false;
			CarUserControl control = car.AddComponent<CarUserControl>();
			control.DriftParentLeft = driftLeft;
			control.DriftParentRight = driftRight;
			car.AddComponent<ImpactHandlerScript>().impact = impact;
			car.AddComponent<GravitySystem2Script>();
			GameObject glow = node("CoinGlow", car.transform);
			glow.layer = HostPhysics.GlowLayer;
			glow.AddComponent<ParticleSystem>();
			SphereCollider reach = glow.AddComponent<SphereCollider>();
			reach.isTrigger = true;
			reach.radius = 5f;
			glow.AddComponent<CoinParticleScript>();
			Transform artists = node("PlayerArtists", car.transform).transform;
			foreach (string artist in online ? onlineArtistNames : artistNames)
				performer(artist, artists);
			if (online)
				artists.gameObject.AddComponent<MSelectedArtistControll>();
			else
				artists.gameObject.AddComponent<SelectedArtistControll>();
			CarPointsScriptNew points = car.AddComponent<CarPointsScriptNew>();
			points.pointsSoundFinal = points.soundAudience = points.soundBox = points.loseSound = sound;
			points.delayedResultScreen = 2f;
			// After the finish the results hand the car to a rival's driving, which steers the "MT" figure.
			CarAIControl autopilot = car.AddComponent<CarAIControl>();
			autopilot.DriftParentLeft = driftLeft;
			autopilot.DriftParentRight = driftRight;
			inspector(autopilot, "m_Target", tracker.target);
			autopilot.enabled = false;
			performer("MT", car.transform);
			car.transform.Find("MT").gameObject.SetActive(false);
		} else {
			AICarSkills skills = car.AddComponent<AICarSkills>();
			skills.missileLoading = ItemPrefabs.load("AIMissileLoading");
			skills.explosion = ItemPrefabs.load("Explosion");
			CarAIControl control = car.AddComponent<CarAIControl>();
			control.DriftParentLeft = driftLeft;
			control.DriftParentRight = driftRight;
			inspector(control, "m_Target", tracker.target);
			inspector(control, "m_Driving", true);
			performer(rivalArtists[int.Parse(name.Substring(5)) - 1], car.transform);
			node("PlayerArtists", car.transform).AddComponent<SelectedArtistControll>();
			car.AddComponent<GravitySystemScript>();
			TrackScenery.sensors(car.transform);
		}
		return car;
	}

	static GameObject particles(string name, Transform parent)
	{
		GameObject drift = node(name, parent);
		node("Smoke", drift.transform).AddComponent<ParticleSystem>();
		node("Sparks", drift.transform).AddComponent<ParticleSystem>();
		return drift;
	}

	/// <summary>A driver figure: its Animator and the hand-posing arm solver.</summary>
	static void performer(string name, Transform parent)
	{
		GameObject artist = node(name, parent);
		artist.AddComponent<Animator>().Play("dirigindo");
		RootMotion.FinalIK.FullBodyBipedIK ik = artist.AddComponent<RootMotion.FinalIK.FullBodyBipedIK>();
		ik.references.leftHand = node("LeftHand", artist.transform).transform;
		ik.references.rightHand = node("RightHand", artist.transform).transform;
		ik.references.leftHand.gameObject.AddComponent<RootMotion.FinalIK.HandPoser>();
		ik.references.rightHand.gameObject.AddComponent<RootMotion.FinalIK.HandPoser>();
	}

	static GameObject buildCanvas()
	{
		GameObject canvas = node("Canvas");
		canvas.AddComponent<Canvas>();
		Transform lapBar = node("LapBar", canvas.transform).transform;
		text(lapBar, "Lap", "0").gameObject.AddComponent<eeGames.Actor.Actor>();
		text(lapBar, "LapTotal").gameObject.AddComponent<eeGames.Actor.Actor>();
		text(canvas.transform, "WrongWay");
		Text lastLap = text(canvas.transform, "LastLapText", "FINAL LAP");
		lastLap.gameObject.AddComponent<FinalLapAnimationScript>();
		lastLap.gameObject.SetActive(false);
		trigger(canvas.transform, "RightButton");
		trigger(canvas.transform, "LeftButton");
		Transform narrative = trigger(canvas.transform, "Narrative");
		text(node("Balloon", narrative).transform, "NarrativeText");
		button(canvas.transform, "PlayPause", () => GameObject.FindGameObjectWithTag("Race").GetComponent<RaceScriptNew>().pauseResume());
		text(canvas.transform, "CompetitiveTime");
		text(canvas.transform, "FinishText");
		text(canvas.transform, "PositionBar");
		node("SmokeEffect", canvas.transform).SetActive(false);
		TrackScenery.banner(canvas.transform);
		RaceMusic.filePlayer(canvas.transform);
		ResultPanels.add(canvas.transform);
		ResultPanels.renderers(canvas.transform);
		return canvas;
	}

	/// <summary>Sets a serialized private field, as the inspector does.</summary>
	public static void inspector(object component, string field, object value)
	{
		component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
	}
}

/// <summary>
/// The physics engine's part in a race scene, with no simulation: each physics step, a projectile
/// or prop moves by its Rigidbody's velocity (a car moves itself; gravity and its wheels bring it
/// back onto the track's plane, upright, when it is lifted or tilted), and two colliders meet when one
/// lies on the other's position (a guidance sensor only meets a barrier, a coin glow only a coin). Meeting a trigger sends both sides OnTriggerEnter (then
/// OnTriggerStay, and OnTriggerExit when they part); two solid colliders get OnCollisionEnter.
/// </summary>
public class HostPhysics : MonoBehaviour
{
	/// <summary>The layers of the collision matrix: a car's guidance sensor meets track barriers only, and its coin glow coins only.</summary>
	public const int SensorLayer = 8, BarrierLayer = 9, GlowLayer = 10;

	HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	static bool meet(Collider a, Collider b)
	{
		if (a.gameObject.layer == GlowLayer || b.gameObject.layer == GlowLayer)
			return a.tag == "Coin" || b.tag == "Coin";
		bool sensor = a.gameObject.layer == SensorLayer || b.gameObject.layer == SensorLayer;
		return !sensor || a.gameObject.layer == BarrierLayer || b.gameObject.layer == BarrierLayer;
	}

	/// <summary>The height of the track's plane.</summary>
	public const float TrackHeight = 0f;

	void FixedUpdate()
	{
		foreach (Rigidbody body in FindObjectsOfType<Rigidbody>())
			if (body.isKinematic)
				continue;
			else if (body.GetComponent<CarController>() == null)
				body.transform.position += body.velocity * Time.deltaTime;
			else
				ground(body);
		Collider[] colliders = Array.FindAll(FindObjectsOfType<Collider>(), c => c.enabled);
		Rigidbody[] bodies = Array.ConvertAll(colliders, c => c.GetComponentInParent<Rigidbody>());
		Vector3[] centers = Array.ConvertAll(colliders, c => c.transform.position);
		float[] reach = Array.ConvertAll(colliders, c => c is SphereCollider sphere ? sphere.radius * c.transform.lossyScale.x
			: Vector3.Scale(((BoxCollider)c).size, c.transform.lossyScale).magnitude / 2 + ((BoxCollider)c).center.magnitude);
		var now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < colliders.Length; i++)
			for (int j = i + 1; j < colliders.Length; j++) {
				// Colliders of one body never meet, and two static ones never move into each other.
				if (bodies[i] == bodies[j] || (centers[i] - centers[j]).magnitude > reach[i] + reach[j])
					continue;
				Collider a = colliders[i], b = colliders[j];
				if (!meet(a, b) || (!a.contains(centers[j]) && !b.contains(centers[i])))
					continue;
				now.Add((a, b));
				bool entered = !touching.Contains((a, b));
				if (a.isTrigger || b.isTrigger) {
					string message = entered ? "OnTriggerEnter" : "OnTriggerStay";
					Engine.send(a.gameObject, message, b);
					Engine.send(b.gameObject, message, a);
				} else if (entered) {
					Engine.send(a.gameObject, "OnCollisionEnter", collision(a, b));
					Engine.send(b.gameObject, "OnCollisionEnter", collision(b, a));
				}
			}
		foreach (var (a, b) in touching)
			if (!now.Contains((a, b)) && a != null && b != null && (a.isTrigger || b.isTrigger)) {
				Engine.send(a.gameObject, "OnTriggerExit", b);
				Engine.send(b.gameObject, "OnTriggerExit", a);
			}
		touching = now;
	}

	/// <summary>A car above the track falls back onto it, and its wheels bring a tilted car upright on its heading.</summary>
	static void ground(Rigidbody car)
	{
		Transform t = car.transform;
		if (car.useGravity && (t.position.y > TrackHeight || car.velocity.y > 0))
			car.velocity += Physics.gravity * Time.deltaTime;
		if (t.position.y <= TrackHeight) {
			t.position = new Vector3(t.position.x, TrackHeight, t.position.z);
			car.velocity = new Vector3(car.velocity.x, Mathf.Max(0, car.velocity.y), car.velocity.z);
		}
		t.rotation = Quaternion.Slerp(t.rotation, Quaternion.Euler(0, t.eulerAngles.y, 0), 5 * Time.deltaTime);
	}

	/// <summary>What self meets in other: the other collider, their relative velocity, the contact at the other's position.</summary>
	static Collision collision(Collider self, Collider other)
	{
		Vector3 velocity(Collider c) { Rigidbody body = c.GetComponentInParent<Rigidbody>(); return body == null ? Vector3.zero : body.velocity; }
		return new Collision {
			collider = other,
			relativeVelocity = velocity(other) - velocity(self),
			contacts = new[] { new ContactPoint { point = other.transform.position, normal = (self.transform.position - other.transform.position).normalized } }
		};
	}
}

/// <summary>
/// The other players of the online room, whose clients this host also plays: each joins the room,
/// instantiates its networked car and its PositionDataSync and confirms its load as its PUNManager
/// would, and confirms it is ready once the race is built. In the race each drives its own car
/// (its driving, not this machine's input, moves it, as its client's updates would) and reports its
/// finish through its own PositionDataSync when it crosses the line after the last lap.
/// </summary>
public class OtherClients : MonoBehaviour
{
	/// <summary>How many other players the match brought.</summary>
	public static int opponents = 1;

	readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	readonly List<(CarRace car, PositionDataSync sync)> racing = new List<(CarRace, PositionDataSync)>();
	bool ready;

	void Start()
	{
		PhotonView manager = FindObjectOfType<PUNManager>().photonView;
		for (int i = 1; i <= opponents; i++) {
			PhotonPlayer player = PhotonNetwork.join("Rival " + i);
			players.Add(player);
			GameObject car = PhotonNetwork.instantiateFor(player, "Cars/PlayerCar" + i, Vector3.zero, Quaternion.identity);
			car.name = "RemoteCar";
			Transform body = car.transform.GetChild(0).GetChild(0);
			body.position = RaceScenes.gridPosition(i);
			body.GetComponent<CarUserControl>().enabled = false;
			PositionDataSync sync = PhotonNetwork.instantiateFor(player, "PositionDataSync", Vector3.zero, Quaternion.identity).GetComponent<PositionDataSync>();
			sync.PlayerName = player.NickName;
			racing.Add((body.GetComponent<CarRace>(), sync));
			manager.RPC("ConfirmLoad", PhotonTargets.All);
		}
	}

	void Update()
	{
		GameObject raceObject = GameObject.FindGameObjectWithTag("Race");
		if (!ready && raceObject != null) {
			ready = true;
			foreach (PhotonPlayer player in players)
				FindObjectOfType<PUNManager>().photonView.RPC("ConfirmReady", PhotonTargets.All);
		}
		RaceScriptNew race = raceObject == null ? null : raceObject.GetComponent<RaceScriptNew>();
		if (race == null || !race.getStartRace())
			return;
		foreach (var (car, sync) in racing.ToList()) {
			CarAIControl driving = car.GetComponent<CarAIControl>();
			if (!driving.enabled) {
				driving.enabled = true;
				driving.SetTarget(car.GetComponent<WaypointProgressTracker>().target);
			}
			if (car.currentLap[Array.IndexOf(race.getCars(), car.transform)] > race.GetComponent<RacesConstantsScript>().getTotalLaps()) {
				sync.SetPlayerPosition();
				racing.Remove((car, sync));
			}
		}
	}
}
