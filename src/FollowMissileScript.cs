/*
 * Homes a missile toward a car and resolves the hit. The target comes from CarSkills.target at
 * Start, or from targetTemp set by the loader, which takes precedence. On hitting a car, it either
 * stops that car through StopCar or, if the car's bubble is active, only explodes. Both paths
 * spawn smoke, destroy the missile and turn off the warning the loader switched on.
 */
using UnityEngine;

public class FollowMissileScript : MonoBehaviour
{
    Transform target;

    public Transform smoke;

    public float speed;

    /// <summary>
    /// Set through setTargettemp, which the loader calls right after Instantiate; Start does not
    /// touch it, so the value persists.
    /// </summary>
    Transform targetTemp;

    // Use this for initialization
    void Start()
    {
        target = CarSkills.target;
    }

    // Update is called once per frame
    void Update()
    {
        if (targetTemp != null)
        {
            // Moves at speed units per second toward a point 1 unit above the target's origin,
            // turning to face the target each frame.
            float step = speed * Time.deltaTime; // calculate distance to move
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(targetTemp.position.x, targetTemp.position.y + 1, targetTemp.position.z), step);

            transform.LookAt(targetTemp);
        }
        else if (target != null)
        {
            float step = speed * Time.deltaTime; // calculate distance to move
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.position.x, target.position.y + 1, target.position.z), step);

            transform.LookAt(target);
        }
        
    }

    void OnCollisionEnter(Collision col)
    {

        // Collisions with anything not tagged Car, or with a car that has neither skill component,
        // leave the missile flying.
        if (col.gameObject.tag == "Car")
        {
            CarSkills carSkills = col.transform.GetComponent<CarSkills>();
            AICarSkills aiCarSkills = col.transform.GetComponent<AICarSkills>();


            if (carSkills)
            {
                if (!carSkills.isBubbleForce())
                {
                    StopCar(col);
                }
                else
                {
                    playExplosion(col);
                    Transform effect = Instantiate(smoke, transform.position, transform.rotation);
                    Destroy(effect.gameObject, 3);
                    // Unity destroys the object only at the end of the frame, so the warning call
                    // below still runs.
                    Destroy(gameObject);

                    (targetTemp != null ? targetTemp : target).GetComponent<CarRace>().handleWarning(false);
                }
            }
            else if (aiCarSkills)
            {
                if (!aiCarSkills.isBubbleForce())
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
                }
            }
        }
    }

    public void setTargettemp(Transform targetTemp)
    {
        this.targetTemp = targetTemp;
    }

    private void StopCar(Collision col)
    {
        if (col.transform.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>())
        {
            col.transform.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().changeSpeed(0);

            if (col.transform.GetComponent<CarSkills>())
            {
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

        //Instancia a Fumaça 
        Transform effect = Instantiate(smoke, transform.position, transform.rotation);

        Destroy(effect.gameObject, 3);

        Destroy(gameObject);

        // Here the warning is cleared on the car that was hit, which therefore needs a CarRace
        // component.
        col.transform.GetComponent<CarRace>().handleWarning(false);
    }

    private void playExplosion(Collision col)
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
