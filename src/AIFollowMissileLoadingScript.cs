/*
 * Runs a short launch phase before a homing missile. Once any target is set, it warns the first
 * non-null target each frame and glides toward a point on the first non-null car for about 0.9
 * seconds. It then spawns the followMissile prefab at its own pose, hands it one target and
 * destroys itself. Callers must use the setTarget* and setCar* methods before anything happens,
 * because Update does nothing while all seven target fields are null. The car fields only steer
 * this launch phase; target0 to target5 are what the spawned missile receives.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class AIFollowMissileLoadingScript : MonoBehaviour {

    public Transform followMissile;
    public float desaceleration;
    /// <summary>
    /// Lets the spawn branch run at most once, even if the object lives into another frame after
    /// the branch has run.
    /// </summary>
    bool instanciate = true;
    /// <summary>
    /// Counts up twice the elapsed seconds while a target is set and also scales the step size; it
    /// has a public setter, so other code can change the timing.
    /// </summary>
    public float startSpeed { get; set; }
    Transform target { get; set; }
    Transform target0 { get; set; }
    Transform target1 { get; set; }
    Transform target2 { get; set; }
    Transform target3 { get; set; }
    Transform target4 { get; set; }
    Transform target5 { get; set; }
    Transform car { get; set; }
    Transform car1 { get; set; }
    Transform car2 { get; set; }
    Transform car3 { get; set; }
    Transform car4 { get; set; }
    Transform car5 { get; set; }

    // Use this for initialization
    void Start () {
        instanciate = true;
        startSpeed = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {

        // With no setter called yet there is no warning, no movement and no spawn; the object just
        // waits.
        if (target != null || target0 != null || target1!= null || target2 != null || target3 != null || target4 != null || target5 != null)
        {
            startSpeed += Time.deltaTime;

            // The second increment doubles the rate, so startSpeed reaches 1.8 after about 0.9 s
            // of play, for example about 54 frames at 60 fps, each adding about 0.033.
            startSpeed += Time.deltaTime;

            // Only the first non-null field in the order target, target0 … target5 is warned, and
            // it is warned again every frame of the launch phase.
            if (target != null)
            {
                target.GetComponent<CarRace>().handleWarning(true);
            }
            else if (target0 != null)
            {
                target0.GetComponent<CarRace>().handleWarning(true);
            }
            else if (target1 != null)
            {
                target1.GetComponent<CarRace>().handleWarning(true);
            }
            else if (target2 != null)
            {
                target2.GetComponent<CarRace>().handleWarning(true);
            }
            else if (target3 != null)
            {
                target3.GetComponent<CarRace>().handleWarning(true);
            }
            else if (target4 != null)
            {
                target4.GetComponent<CarRace>().handleWarning(true);
            }
            else if (target5 != null)
            {
                target5.GetComponent<CarRace>().handleWarning(true);
            }

            // The step grows with startSpeed, so the approach speeds up: at startSpeed 0.3 the
            // object may move 0.9 units that frame, and at 1.5 it may move 4.5.
            if (startSpeed < 1.8f)
            {
                if (car != null)
                {
                    // Aims at the third child of the car's fourth child, so each car passed to
                    // setCar* needs that hierarchy or GetChild throws; only the first non-null car
                    // is followed.
                    transform.position = Vector3.MoveTowards(transform.position, car.GetChild(3).GetChild(2).position, startSpeed * 3f);

                }
                else if (car1 != null)
                {
                    transform.position = Vector3.MoveTowards(transform.position, car1.GetChild(3).GetChild(2).position, startSpeed * 3f);
                }
                else if (car2 != null)
                {
                    transform.position = Vector3.MoveTowards(transform.position, car2.GetChild(3).GetChild(2).position, startSpeed * 3f);
                }
                else if (car3 != null)
                {
                    transform.position = Vector3.MoveTowards(transform.position, car3.GetChild(3).GetChild(2).position, startSpeed * 3f);
                }
                else if (car4 != null)
                {
                    transform.position = Vector3.MoveTowards(transform.position, car4.GetChild(3).GetChild(2).position, startSpeed * 3f);
                }
                else if (car5 != null)
                {
                    transform.position = Vector3.MoveTowards(transform.position, car5.GetChild(3).GetChild(2).position, startSpeed * 3f);
                }
            }
            else if (instanciate)
            {
                // target is used only for the warning above and is never handed to the spawned
                // missile, which falls back to its own default target when it gets no targetTemp.
                startSpeed = 0;
                target = null;
                instanciate = false;

                Transform missileNew = Instantiate(followMissile, transform.position, transform.rotation);
                // These checks are independent, so every non-null field calls setTargettemp and
                // each call overwrites the last: with target1 and target4 set, the missile chases
                // target4.
                if (target0 != null)
                {
                    missileNew.GetComponent<AIFollowMissileScript>().setTargettemp(target0);
                    target0 = null;
                }
                
                if(target1 != null)
                {
                    missileNew.GetComponent<AIFollowMissileScript>().setTargettemp(target1);
                    target1 = null;
                }

                if (target2 != null)
                {
                    missileNew.GetComponent<AIFollowMissileScript>().setTargettemp(target2);
                    target2 = null;
                }

                if (target3 != null)
                {
                    missileNew.GetComponent<AIFollowMissileScript>().setTargettemp(target3);
                    target3 = null;
                }

                if (target4 != null)
                {
                    missileNew.GetComponent<AIFollowMissileScript>().setTargettemp(target4);
                    target4 = null;
                }

                if (target5 != null)
                {
                    missileNew.GetComponent<AIFollowMissileScript>().setTargettemp(target5);
                    target5 = null;
                }
                // The warning on the target is left on here; the missile switches it off when it
                // hits.
                Destroy(gameObject);
            }
        }
	}

    /// <summary>
    /// Sets the field that is warned first but is not passed to the spawned missile.
    /// </summary>
    public void setTarget( Transform target)
    {
        this.target = target;
    }

    public void setTarget0(Transform target)
    {
        this.target0 = target;
    }

    public void setTarget1(Transform target)
    {
        this.target1 = target;
    }

    public void setTarget2(Transform target)
    {
        this.target2 = target;
    }

    public void setTarget3(Transform target)
    {
        this.target3 = target;
    }

    public void setTarget4(Transform target)
    {
        this.target4 = target;
    }

    public void setTarget5(Transform target)
    {
        this.target5 = target;
    }

    /// <summary>
    /// The car setters only choose the point the launch phase moves toward.
    /// </summary>
    public void setCar(Transform car)
    {
        this.car = car;
    }

    public void setCar1(Transform car)
    {
        this.car1 = car;
    }

    public void setCar2(Transform car)
    {
        this.car2 = car;
    }

    public void setCar3(Transform car)
    {
        this.car3 = car;
    }

    public void setCar4(Transform car)
    {
        this.car4 = car;
    }

    public void setCar5(Transform car)
    {
        this.car5 = car;
    }



}
