// The host's race scenes and race prefabs: the track root "Cenario" (route points, checkpoint and
// limit triggers, coins), the StarterScript object, and the Resources prefabs "Race" (race manager,
// the player's eight car models, three rivals) and "Canvas" (the race HUD). TrackTriggers plays the
// physics engine's part: it sends a car the trigger messages of the checkpoints and limits it
// drives into.
using System;
using System.Collections.Generic;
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

	public static void register()
	{
		foreach (string scene in raceScenes)
			Engine.scenes[scene] = buildScene;
		Resources.register("Race", buildRace);
		Resources.register("Canvas", buildCanvas);
	}

	/// <summary>The point of the track at angle t (radians), and the heading there.</summary>
	public static Vector3 trackPoint(float t) { return new Vector3(RadiusX * Mathf.Cos(t), 0, RadiusZ * Mathf.Sin(t)); }
	static Quaternion trackHeading(float t) { return Quaternion.Euler(0, Mathf.Atan2(-RadiusX * Mathf.Sin(t), RadiusZ * Mathf.Cos(t)) * Mathf.Rad2Deg, 0); }
	static float checkpointAngle(int i) { return 2 * Mathf.PI * i / Checkpoints; }

	static void buildScene()
	{
		GameObject cenario = node("Cenario");
		cenario.AddComponent<TrackTriggers>();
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
		foreach (int i in new[] { 2, 5, 8 }) {
			GameObject coin = node("Coin" + i, cenario.transform);
			coin.tag = "Coin";
			coin.transform.position = trackPoint(checkpointAngle(i) + 0.1f);
		}
		node("Starter").AddComponent<StarterScript>();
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
	static GameObject buildCar(string name, Transform parent, Transform sound, bool player)
	{
		GameObject car = node(name, parent);
		car.AddComponent<Rigidbody>();
		car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4.5f);
		car.AddComponent<CarController>();
		CarRace carRace = car.AddComponent<CarRace>();
		carRace.lastLapSound = sound;
		carRace.TimeToSpawn = 3f;
		WaypointProgressTracker tracker = car.AddComponent<WaypointProgressTracker>();
		node("Body", car.transform);
		GameObject driftLeft = particles("DriftLeft", car.transform), driftRight = particles("DriftRight", car.transform);
		tracker.target = node("WaypointTargetObject", node("Tracker", car.transform).transform).transform;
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
		if (player) {
			car.AddComponent<CarSkills>();
			CarUserControl control = car.AddComponent<CarUserControl>();
			control.DriftParentLeft = driftLeft;
			control.DriftParentRight = driftRight;
			Transform artists = node("PlayerArtists", car.transform).transform;
			foreach (string artist in artistNames)
				performer(artist, artists);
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
			car.AddComponent<AICarSkills>();
			CarAIControl control = car.AddComponent<CarAIControl>();
			control.DriftParentLeft = driftLeft;
			control.DriftParentRight = driftRight;
			inspector(control, "m_Target", tracker.target);
			inspector(control, "m_Driving", true);
			performer(rivalArtists[int.Parse(name.Substring(5)) - 1], car.transform);
			node("PlayerArtists", car.transform).AddComponent<SelectedArtistControll>();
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
		node("PositionBar", canvas.transform);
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
/// The physics engine's part on the track: each physics step, a car whose position enters or leaves
/// a trigger (a checkpoint or a limit) gets OnTriggerEnter or OnTriggerExit with that collider.
/// </summary>
public class TrackTriggers : MonoBehaviour
{
	readonly HashSet<(Rigidbody, Collider)> inside = new HashSet<(Rigidbody, Collider)>();

	void FixedUpdate()
	{
		Collider[] triggers = Array.FindAll(GetComponentsInChildren<Collider>(), c => c.isTrigger);
		foreach (Rigidbody car in FindObjectsOfType<Rigidbody>())
			foreach (Collider trigger in triggers) {
				bool now = trigger.contains(car.transform.position);
				if (now && inside.Add((car, trigger)))
					Engine.send(car.gameObject, "OnTriggerEnter", trigger);
				else if (!now && inside.Remove((car, trigger)))
					Engine.send(car.gameObject, "OnTriggerExit", trigger);
			}
	}
}
