/*
 * Drives a projectile forward with physics. When it hits a car without an active bubble, it stops
 * and knocks that car and destroys itself. Player cars carry CarSkills and AI cars carry
 * AICarSkills, and StopCar and playExplosion call whichever of the two the hit car has.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{

    public float height, speed;
    public Rigidbody smoke;

    Vector3 position;

    void Update()
    {
        // VelocityChange ignores mass, so forward speed rises by about 1000 units per second for
        // every second the ball lives.
        GetComponent<Rigidbody>().AddForce(transform.forward * 1000 * Time.deltaTime, ForceMode.VelocityChange);
    }

    void OnCollisionEnter(Collision col)
    {

        // Hits on objects not tagged Car, and on cars with an active bubble, do nothing, and the
        // ball keeps flying.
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
            }
            else if (aiCarSkills)
            {
                if (!aiCarSkills.isBubbleForce())
                {
                    StopCar(col);
                }
            }
        }
    }

  
    private void StopCar(Collision col)
    {
        // The speed reset and skill timer apply only when the car has a CarController; the tilt,
        // lift and explosion apply either way.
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
        // Tilts the car 10 degrees about x and z and lifts it 2 units.
        col.transform.Rotate(10, 0, 10);
        col.transform.position = new Vector3(col.transform.position.x, col.transform.position.y + 2, col.transform.position.z);

        playExplosion(col);

        //Instancia a Fumaça 
        Rigidbody effect = Instantiate(smoke, transform.position, transform.rotation);

        // The smoke object is removed after 3 s; the ball itself is destroyed with no delay.
        Destroy(effect.gameObject, 3);

        Destroy(gameObject);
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
