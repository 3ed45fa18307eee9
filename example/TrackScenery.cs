// The host's track props and scenery in a race scene, one of each script where the track would
// have it, with its inspector values: guidance sensors and gravity on the cars, a gravity zone,
// reactive props (hydrant, debris and monkey, obstacle, crate, dog, spectators, coins), and moving
// scenery (light, helicopter, windmill, sign, bird, ball spawner, a satellite pulled to the track).
// The props a car can hit stand just beside the racing line.
using UnityEngine;
using UnityEngine.UI;
using static Host;

/// <summary>Builders of the track props and scenery, and the cars' sensors.</summary>
public static class TrackScenery
{
	public static void register()
	{
		Resources.register("Itens/Blood", () => {
			GameObject blood = node("Blood");
			blood.AddComponent<Rigidbody>().useGravity = false;
			blood.AddComponent<ParticleSystem>();
			blood.AddComponent<WaitAndDestroy>().delay = 2f;
			return blood;
		});
		Resources.register("Itens/CrateBroken", () => node("CrateBroken"));
	}

	static Vector3 beside(int checkpoint, float outward) { return RaceScenes.trackPoint(RaceScenes.checkpointAngle(checkpoint) + 0.03f) * outward; }

	/// <summary>A barrier at the edge of the rivals' line, which runs straight from route point to route point: beside the middle of the stretch after checkpoint, to its right (or left, when negative), along it.</summary>
	static void barrier(Transform props, string name, int checkpoint, float right)
	{
		Vector3 from = RaceScenes.trackPoint(RaceScenes.checkpointAngle(checkpoint)), to = RaceScenes.trackPoint(RaceScenes.checkpointAngle(checkpoint + 1));
		GameObject barrier = node(name, props);
		barrier.layer = HostPhysics.BarrierLayer;
		barrier.transform.rotation = Quaternion.LookRotation(to - from);
		barrier.transform.position = (from + to) / 2 + barrier.transform.right * right;
		barrier.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
	}

	static T trigger<T>(GameObject go, T shape) where T : Collider { shape.isTrigger = true; return shape; }

	static AudioSource sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip, length = 2f };
		source.playOnAwake = false;
		return source;
	}

	/// <summary>The props and scenery under the track root.</summary>
	public static void build(Transform cenario, Transform click)
	{
		Transform props = node("Props", cenario).transform;

		GameObject hydrant = node("Hydrant", props);
		hydrant.transform.position = beside(4, 1.06f);
		trigger(hydrant, hydrant.AddComponent<SphereCollider>()).radius = 2f;
		GameObject water = node("Water", hydrant.transform);
		water.AddComponent<ParticleSystem>();
		sound(water, "water");
		hydrant.AddComponent<HydrantScript>().hydrant = water;

		GameObject debrisZone = node("DebrisZone", props);
		debrisZone.transform.position = beside(5, 1.3f);
		trigger(debrisZone, debrisZone.AddComponent<BoxCollider>()).size = new Vector3(4, 4, 4);
		GameObject debris = node("Debris", debrisZone.transform);
		sound(debris, "debris");
		debrisZone.AddComponent<DebrisColliderScript>().debris = debris.AddComponent<ParticleSystem>();
		GameObject monkey = node("Monkey", debrisZone.transform);
		monkey.tag = "Monkey";
		monkey.AddComponent<Rigidbody>().isKinematic = true;
		monkey.AddComponent<SphereCollider>().radius = 0.5f;
		monkey.AddComponent<RoadMoveScript>().large = 6f;
		DontMove pinned = monkey.AddComponent<DontMove>();
		pinned.FreezeY = pinned.FreezeZ = true;

		GameObject cone = node("Cone", props);
		cone.transform.position = beside(10, 1.06f);
		cone.AddComponent<Rigidbody>().isKinematic = true;
		cone.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
		cone.AddComponent<DestroyAfterCollision>().delay = 1f;

		GameObject crate = node("Crate", props);
		crate.transform.position = beside(2, 1.3f);
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Destruction>().destroyedVersion = Resources.Load<GameObject>("Itens/CrateBroken");

		GameObject dog = node("Dog", props);
		dog.transform.position = beside(6, 1.08f);
		trigger(dog, dog.AddComponent<SphereCollider>()).radius = 3f;
		dog.AddComponent<DogScript>().sound = click;

		GameObject audience = node("Audience", props);
		audience.transform.position = beside(7, 1.15f);
		AudioSource crowd = sound(audience, "crowd");
		crowd.loop = true;
		crowd.playOnAwake = true;
		audience.AddComponent<AudienceVolumeScript>();
		for (int i = 0; i < 3; i++) {
			GameObject spectator = node("Spectator" + i, audience.transform);
			spectator.transform.localPosition = new Vector3(3 * i, 0, 0);
			trigger(spectator, spectator.AddComponent<SphereCollider>()).radius = 1f;
			AudienceScript hit = spectator.AddComponent<AudienceScript>();
			hit.blood1 = hit.blood2 = Resources.Load<GameObject>("Itens/Blood").GetComponent<Rigidbody>();
		}

		GameObject helper = node("GravityZone", props);
		helper.tag = "Helper";
		helper.transform.position = beside(8, 1f);
		trigger(helper, helper.AddComponent<BoxCollider>()).size = new Vector3(40, 10, 10);
		GravityValuesScript pull = helper.AddComponent<GravityValuesScript>();
		pull.y = 10f;

		GameObject track = node("TrackSurface", props);
		track.tag = "Track";
		track.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		GameObject satellite = node("Satellite", props);
		satellite.transform.position = new Vector3(0, 20, 0);
		satellite.AddComponent<Rigidbody>().useGravity = false;
		satellite.AddComponent<SphereCollider>().radius = 1f;
		GravityScript gravity = satellite.AddComponent<GravityScript>();
		gravity.y = 5;

		barrier(props, "Barrier", 2, 2.3f);
		barrier(props, "BarrierInside", 9, -2.3f);

		Transform scenery = node("Scenery", cenario).transform;
		GameObject siren = node("Siren", scenery);
		siren.AddComponent<Light>();
		siren.AddComponent<AlternateLightScript>();
		GameObject helicopter = node("Helicopter", scenery);
		helicopter.transform.position = new Vector3(0, 30, 120);
		HelicopterScript flight = helicopter.AddComponent<HelicopterScript>();
		flight.dust = node("Dust", helicopter.transform).AddComponent<ParticleSystem>();
		flight.helper = node("DustHeight", scenery).transform;
		flight.helper.position = new Vector3(0, 35, 120);
		wire(helicopter, flight.upHelicopter);
		node("Windmill", scenery).AddComponent<ObjectRotationScript>();
		node("Sign", scenery).AddComponent<RotationObjectScript>().y = true;
		GameObject nest = node("Nest", scenery);
		nest.transform.position = new Vector3(50, 10, 0);
		GameObject bird = node("Bird", scenery);
		bird.transform.position = new Vector3(-50, 10, 0);
		GoToReferenceScript flying = bird.AddComponent<GoToReferenceScript>();
		flying.reference = nest.transform;
		flying.speed = 10f;
		GameObject balls = node("BallSpawner", scenery);
		balls.transform.position = beside(11, 1.2f);
		BallSpawner spawner = balls.AddComponent<BallSpawner>();
		spawner.force = 200f;
		spawner.delay = 3f;
	}

	/// <summary>
	/// A rival's guidance sensors, two levels below the car, which meet the track barriers: a side
	/// sensor turns the car away, the right-hand ones nudge it left.
	/// </summary>
	public static void sensors(Transform car)
	{
		Transform holder = node("Sensors", car).transform;
		GameObject sensor(string name, float x, float z)
		{
			GameObject go = node(name, holder);
			go.layer = HostPhysics.SensorLayer;
			go.transform.localPosition = new Vector3(x, 0.5f, z);
			trigger(go, go.AddComponent<SphereCollider>()).radius = 0.5f;
			return go;
		}
		sensor("Left", -1.5f, 2f).AddComponent<ColliderLeftSensorScript>();
		sensor("Right", 1.5f, 2f).AddComponent<ColliderRightSensorScript>();
		sensor("Adjust", 0, 3f).AddComponent<ColliderAdjust>().angle = 10f;
		sensor("RightBack", 1.5f, -2f).AddComponent<RightBackSensorScript>().car = car;
		sensor("RightCentral", 1.5f, 0).AddComponent<RightCentralSensorScript>();
		sensor("RightFront", 1.5f, 3f).AddComponent<RightSensorScript>().car = car;
		sensor("Stop", 0, -3f).AddComponent<ColliderStopScript>();
	}

	/// <summary>A HUD banner whose tween a tap stops (the banner then goes) and the replay button starts again.</summary>
	public static void banner(Transform canvas)
	{
		Text go = text(canvas, "Banner", "GO!");
		go.gameObject.AddComponent<eeGames.Actor.Actor>();
		DisableActorScript stop = go.gameObject.AddComponent<DisableActorScript>();
		stop.time = 2f;
		wire(go.gameObject, stop.disableActor);
		wire(node("BannerReplay", go.transform), stop.enableActor);
	}
}
