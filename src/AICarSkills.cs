using System;
using UnityEngine;

/// <summary>
/// The rivals' skills: every fireInterval seconds of the race a rival fires a homing missile at
/// the car just ahead of it. A hit stuns the car for a while. activeLiquidBottle holds, by the
/// car's index in the race, whether the liquid bottle is acting on that car.
/// </summary>
public class AICarSkills : MonoBehaviour {

	/// <summary>
	/// The car a rival's missile chases when its loader handed it none.
	/// </summary>
	public static Transform target;

	/// <summary>
	/// The missile's wind-up, which launches the homing missile.
	/// </summary>
	public Transform missileLoading;

	public float fireInterval = 20f;

	/// <summary>
	/// Played where a projectile hits this car.
	/// </summary>
	public Transform explosion;

	public float skillTime = 3f;

	public bool[] activeLiquidBottle = new bool[4];

	private float skillTimeLeft;
	private float fireTime;

	void FixedUpdate () {
		if (skillTimeLeft > 0) {
			skillTimeLeft -= Time.deltaTime;
			GetComponent<UnityStandardAssets.Vehicles.Car.CarController> ().changeSpeed (0);
		}
		RaceScriptNew race = transform.root.GetComponent<RaceScriptNew> ();
		if (race.getStartRace ()) {
			fireTime += Time.deltaTime;
			if (fireTime >= fireInterval) {
				fireTime = 0;
				fire (race.getCarTarget (transform));
			}
		}
	}

	private void fire(Transform carAhead){
		if (carAhead == null) {
			return;
		}
		Transform loading = Instantiate (missileLoading, transform.position + Vector3.up * 2, transform.rotation);
		loading.GetComponent<AIFollowMissileLoadingScript> ().setTarget0 (carAhead);
		loading.GetComponent<AIFollowMissileLoadingScript> ().setCar (transform);
	}

	public bool isBubbleForce(){
		return transform.Find ("BubbleForce(Clone)") != null;
	}

	public void setSkillTimeActive(){
		skillTimeLeft = skillTime;
	}

	public bool getSkillTimeActive(){
		return skillTimeLeft > 0;
	}

	public void playExplosion(Quaternion rotation, Vector3 position){
		Instantiate (explosion, position, rotation);
	}

	public void setLiquidBottle(bool active){
		activeLiquidBottle [Array.IndexOf (transform.root.GetComponent<RaceScriptNew> ().getCars (), transform)] = active;
	}
}
