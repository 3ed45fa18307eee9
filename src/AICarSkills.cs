using System;
using UnityEngine;

/// <summary>
/// The rivals' skills: every fireInterval seconds of the race a rival fires a homing missile at
/// the car just ahead of it. activeLiquidBottle holds, by the car's index in the race, whether the
/// liquid bottle is acting on that car.
/// </summary>
public class AICarSkills : SkillsBase {

	/// <summary>
	/// The car a rival's missile chases when its loader handed it none.
	/// </summary>
	public static Transform target;

	/// <summary>
	/// The missile's wind-up, which launches the homing missile.
	/// </summary>
	public Transform missileLoading;

	public float fireInterval = 20f;

	public bool[] activeLiquidBottle = new bool[4];

	private float fireTime;

	protected override void FixedUpdate () {
		base.FixedUpdate ();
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

	public void setLiquidBottle(bool active){
		activeLiquidBottle [Array.IndexOf (transform.root.GetComponent<RaceScriptNew> ().getCars (), transform)] = active;
	}
}
