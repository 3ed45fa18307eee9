/*
 * Holds a missile near its launcher for a short wind-up, then spawns the real homing missile and
 * destroys itself. Update does nothing until setTarget is called; setCar must be called before the
 * next Update.
 */
using UnityEngine;

public class FollowMissileLoadingScript : MonoBehaviour {

    public Transform missile;

    public float desaceleration;

    public float startSpeed { get; set; }

    Transform target { get; set; }

    Transform car { get; set; }

    bool instanciate = true;

	void Start () {
        startSpeed = 0;
	}
	
	void Update () {

        if (target != null)
        {
            startSpeed += Time.deltaTime;

            // The counter rises twice per frame, so it reaches 1.8 after about 0.9 s.
            startSpeed += Time.deltaTime;

            target.GetComponent<CarRace>().handleWarning(true);

            // Until then the loader is pulled toward a child point on the car; the maximum step,
            // startSpeed*3, is per frame and not scaled by time.
            if (startSpeed < 1.8f)
                transform.position = Vector3.MoveTowards(transform.position, car.GetChild(3).GetChild(2).position, startSpeed * 3);
            else
            {
                if (instanciate)
                {
                    // The instanciate flag ensures only one missile is spawned before this object
                    // goes away.
                    startSpeed = 0;
                    instanciate = false;

                    Transform missileNew = Instantiate(missile, transform.position, transform.rotation);

                    if (target != null)
                    {
                        missileNew.GetComponent<FollowMissileScript>().setTargettemp(target);
                        target = null;
                    }


                    Destroy(gameObject);
                }
            }
        }
	}

    public void setTarget(Transform target)
    {
        this.target = target;
    }

    public void setCar(Transform car)
    {
        this.car = car;
    }
}
