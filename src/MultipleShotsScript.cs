/*
 * Moves a projectile forward along its local z axis at speed units per second, plus height units
 * along local y every frame. When it hits an object tagged Car, it stops that car, spawns the
 * explosion and destroys itself.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
public class MultipleShotsScript : MonoBehaviour {

    public float height, speed;
    public Transform explosion;
    public Rigidbody smoke;
    private Vector3 position;
    bool enable;

    // Use this for initialization
    void Start () {
            enable = false;
    }
	
	// Update is called once per frame
	void Update () {

            transform.Translate(0, height, speed*Time.deltaTime);
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Car")
        {
            // A player car is spared while its CarSkills reports the bubble force, and any other
            // car is always stopped.
            if (RaceScriptNew.isPlayerCar(col.transform.name))
            {
                if (!col.transform.GetComponent<CarSkills>().isBubbleForce())
                {
                    col.transform.GetComponent<CarController>().StopCar();
                }
            }
            else
            {
                col.transform.GetComponent<CarController>().StopCar();
            }
            
            Instantiate(explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }



    public void setEnable()
    {
        enable = true;
    }
}
