/*
 * Steers a spawned missile toward a car each frame and resolves its hit. A target given through
 * setTargettemp wins over the default read in Start from the static AICarSkills.target. On hitting
 * an object tagged Car that has CarSkills or AICarSkills, it either stops and jolts that car or,
 * if the car's bubble force is on, only explodes. Either way it spawns smoke, destroys itself and
 * switches off the warning on its target and on the car it hit.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class AIFollowMissileScript : MonoBehaviour {

    Transform target;
    public Transform smoke;
    public float speed;
    Transform targetTemp;
    Transform[] targetChildren;
    Transform warningSign;

    // Use this for initialization
    void Start () {
        // Read once here, so a later change to AICarSkills.target does not redirect this missile.
        target = AICarSkills.target;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(targetTemp != null)
        {
            float step = speed * Time.deltaTime;
            // Aims one unit above the target's pivot and moves at most speed units per second,
            // while LookAt turns it toward the pivot itself.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(targetTemp.position.x, targetTemp.position.y + 1, targetTemp.position.z), step);
            transform.LookAt(targetTemp);
        }
        else if (target != null)
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.position.x, target.position.y + 1, target.position.z), step);
            transform.LookAt(target);
            

        }
        
    }

    private void OnCollisionEnter ( Collision col )
    {

       
        // A Car-tagged object with neither skills component is ignored, and the missile keeps
        // flying.
        if (col.gameObject.tag == "Car")
        {
            if (col.transform.GetComponent<CarSkills>())
            {
                if (!col.transform.GetComponent<CarSkills>().isBubbleForce())
                {
                    StopCar(col);

                }
                else
                {
                    playExplosion(col);
                    Transform effect = Instantiate(smoke, transform.position, transform.rotation);
                    Destroy(effect.gameObject, 3);
                    // Destroy takes effect at the end of the frame, so the warning calls that
                    // follow still run.
                    Destroy(gameObject);
                    (targetTemp != null ? targetTemp : target).GetComponent<CarRace>().handleWarning(false);
                    col.transform.GetComponent<CarRace>().handleWarning(false);

                }
            }
            else if ( col.transform.GetComponent<AICarSkills>())
            {
                if (!col.transform.GetComponent<AICarSkills>().isBubbleForce())
                {
                    StopCar(col);

                }
                else
                {
                    playExplosion(col);
                    Transform effect = Instantiate(smoke, transform.position, transform.rotation);
                    Destroy(effect.gameObject, 3);
                    Destroy(gameObject);
                    (targetTemp != null ? targetTemp : target).GetComponent<CarRace>().handleWarning(false);
                    col.transform.GetComponent<CarRace>().handleWarning(false);

                }
            }
        }
    }

    public void setTargettemp( Transform targetTemp)
    {
        this.targetTemp = targetTemp;
    }


    /// <summary>
    /// Zeroes the car's speed and starts its skill timer when it has a CarController, then tilts it
    /// 10 degrees on x and z and lifts it 2 units, before the same explosion and cleanup as the
    /// bubble case.
    /// </summary>
    void StopCar( Collision col )
    {
        if (col.transform.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>())
        {
            col.transform.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().changeSpeed(0);

            if (col.transform.GetComponent<CarSkills>()) {
                col.transform.GetComponent<CarSkills>().setSkillTimeActive();
            }
            else if (col.transform.GetComponent<AICarSkills>())
            {
                col.transform.GetComponent<AICarSkills>().setSkillTimeActive();
            }
        }

        col.transform.Rotate(10, 0, 10);
        col.transform.position = new Vector3(col.transform.position.x, col.transform.position.y + 2, col.transform.position.z);

        playExplosion(col);

        Transform effect = Instantiate(smoke, transform.position, transform.rotation);
        Destroy(effect.gameObject, 3);

        Destroy(transform.gameObject);
       
        (targetTemp != null ? targetTemp : target).GetComponent<CarRace>().handleWarning(false);
        // The car that was hit may not be the chased target, so both warnings are switched off.
        col.transform.GetComponent<CarRace>().handleWarning(false);


    }

    /// <summary>
    /// Plays the explosion through whichever skills component the car has, at the missile's
    /// position and rotation.
    /// </summary>
    void playExplosion( Collision col )
    {

        if (col.transform.GetComponent<CarSkills>())
        {
            col.transform.GetComponent<CarSkills>().playExplosion(gameObject.transform.rotation, gameObject.transform.position);
            
        }
        else if (col.transform.GetComponent<AICarSkills>())
        {
            col.transform.GetComponent<AICarSkills>().playExplosion(gameObject.transform.rotation, gameObject.transform.position);

        }

        
    }
}
