/*
 * Once at start, finds the race car closest to this object, asks the race for that car's target,
 * and spawns a missile-loading object that is given both.
 */
using UnityEngine;

public class FollowSingleMissileScript : MonoBehaviour {

	Transform car;
	Transform target;
	public Transform missileLoading;

	// Use this for initialization
	void Start () {
		RaceScriptNew race =  GameObject.FindGameObjectWithTag ("Race").GetComponent <RaceScriptNew>();

		float distance = float.MaxValue;

		foreach(Transform c in race.getCars())
		{
			float currentDistance = Vector3.Distance(transform.position, c.position);

			// Strict comparison keeps the first car found when two are equally close.
			if(currentDistance < distance)
			{
				distance = currentDistance;
				car = c;
			}
		}

		target = race.getCarTarget(car);

		Transform loading = Instantiate (missileLoading, transform.position, transform.rotation);
		loading.GetComponent <FollowMissileLoadingScript>().setTarget (target);
		loading.GetComponent <FollowMissileLoadingScript>().setCar (car);


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
