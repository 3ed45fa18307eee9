// The host's Resources "Itens/*" prefabs: the skills' projectiles, missiles and their wind-ups, the
// shield, the hazards they leave (smoke, liquid bottle), the explosion, and the track pickups.
using UnityEngine;
using static Host;

/// <summary>Builders of the skill, weapon and pickup prefabs.</summary>
public static class ItemPrefabs
{
	/// <summary>The skills 1 to 8 as the skill screen numbers them, by prefab.</summary>
	public static readonly string[] skills = {
		"FollowSingleMissile", "FollowMultipleMissile", "FireBall", "MultipleShots", "KnifeVolley", "BubbleForce", "LiquidBottle", "RisingMissile"
	};

	/// <summary>
	/// Each builder below runs only when its prefab is built, so the load calls inside them look up
	/// another Itens prefab at that moment, not at registration; Missile, for one, needs Smoke
	/// registered by the time Missile is first loaded.
	/// </summary>
	public static void register()
	{
		item("Explosion", go => {
			go.AddComponent<ParticleSystem>();
			go.AddComponent<FireExplosion>();
			go.AddComponent<WaitAndDestroy>().delay = 2f;
		});
		item("Smoke", go => {
			// Smoke floats without gravity, is removed by its ObjectSystemDestroyer after 3
			// seconds, and reaches out with a trigger sphere of radius 4.
			go.tag = "Smoke";
			go.AddComponent<Rigidbody>().useGravity = false;
			go.AddComponent<ObjectSystemDestroyer>().timeToDestroy = 3f;
			trigger(go, 4f);
		});
		item("Missile", go => {
			FollowMissileScript missile = go.AddComponent<FollowMissileScript>();
			missile.speed = 80f;
			// The missile keeps a Transform of the Smoke prefab.
			missile.smoke = load("Smoke");
			projectile(go);
		});
		// Each missile kind pairs a wind-up prefab with the flying missile it loads:
		// MissileLoading holds Missile, AIMissileLoading holds AIMissile and RisingMissile holds
		// MMissile.
		item("MissileLoading", go => go.AddComponent<FollowMissileLoadingScript>().missile = load("Missile"));
		item("FollowSingleMissile", go => go.AddComponent<FollowSingleMissileScript>().missileLoading = load("MissileLoading"));
		item("FollowMultipleMissile", go => go.AddComponent<FollowMultipleMissileScript>().missileLoading = load("MissileLoading"));
		item("AIMissile", go => {
			AIFollowMissileScript missile = go.AddComponent<AIFollowMissileScript>();
			missile.speed = 80f;
			missile.smoke = load("Smoke");
			projectile(go);
		});
		item("AIMissileLoading", go => go.AddComponent<AIFollowMissileLoadingScript>().followMissile = load("AIMissile"));
		item("MMissile", go => {
			MFollowMissileScript missile = go.AddComponent<MFollowMissileScript>();
			missile.speed = 80f;
			missile.explosion = load("Explosion");
			missile.smoke = load("Smoke");
			projectile(go);
		});
		item("RisingMissile", go => go.AddComponent<MFollowMissileLoadingScript>().missile = load("MMissile"));
		item("FireBall", go => {
			// The Smoke prefab always has a Rigidbody, because its builder adds one, so
			// GetComponent finds it here.
			go.AddComponent<FireBall>().smoke = load("Smoke").GetComponent<Rigidbody>();
			projectile(go);
		});
		item("MultipleShots", go => volley(go, "Shots", shot => { }));
		// Both volleys share the three-shot fan; only KnifeVolley dresses each shot with a
		// spinning Blade child, while MultipleShots leaves them bare.
		item("KnifeVolley", go => volley(go, "Knives", knife => node("Blade", knife.transform).AddComponent<RotationKnifeScript>()));
		item("BubbleForce", go => go.AddComponent<WaitAndDestroy>().delay = 5f);
		item("LiquidBottle", go => {
			go.tag = "LiquidBottle";
			go.AddComponent<Rigidbody>().useGravity = false;
			trigger(go, 2f);
		});
		item("Sphere", go => {
			go.tag = "Ball";
			go.AddComponent<Rigidbody>();
			go.AddComponent<SphereCollider>().radius = 0.5f;
		});
		item("AmmoPickup", go => {
			go.AddComponent<CollectableEffectAmmo>().ammount = 1;
			trigger(go, 3f);
		});
		item("SpeedPickup", go => {
			CollectableEffectMaxSpeed boost = go.AddComponent<CollectableEffectMaxSpeed>();
			boost.maxSpeedMultiplier = 1.5f;
			boost.lifetime = 5f;
			trigger(go, 3f);
		});
	}

	/// <summary>
	/// The prefab's root object takes the bare name and the path takes the "Itens/" prefix, so
	/// load(name) and Resources.Load name the same prefab.
	/// </summary>
	static void item(string name, System.Action<GameObject> build)
	{
		Resources.register("Itens/" + name, () => {
			GameObject go = node(name);
			build(go);
			return go;
		});
	}

	/// <summary>
	/// Returns the prefab's Transform, the type of the script fields it fills.
	/// </summary>
	public static Transform load(string name) { return Resources.Load<GameObject>("Itens/" + name).transform; }

	/// <summary>
	/// Unlike projectile's solid collider, this sphere is a trigger: it reports overlaps over the
	/// given radius without blocking bodies.
	/// </summary>
	static void trigger(GameObject go, float radius)
	{
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = radius;
	}

	/// <summary>A body that flies and hits: a Rigidbody and a small solid collider.</summary>
	static void projectile(GameObject go)
	{
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<SphereCollider>().radius = 0.5f;
	}

	/// <summary>Three shots fanned out, under the first child that ShotKnifesScript watches.</summary>
	static void volley(GameObject go, string holder, System.Action<GameObject> dress)
	{
		go.AddComponent<ShotKnifesScript>();
		Transform shots = node(holder, go.transform).transform;
		// i runs -1, 0, 1, giving Y rotations of -8, 0 and 8 degrees: a fan whose middle shot
		// points straight ahead.
		for (int i = -1; i <= 1; i++) {
			GameObject shot = node("Shot", shots);
			shot.transform.localRotation = Quaternion.Euler(0, 8 * i, 0);
			MultipleShotsScript script = shot.AddComponent<MultipleShotsScript>();
			script.speed = 60f;
			script.explosion = load("Explosion");
			projectile(shot);
			// dress runs last, after the shot already has its script, explosion and collider.
			dress(shot);
		}
	}
}
