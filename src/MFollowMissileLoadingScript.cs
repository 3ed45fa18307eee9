/*
 * Raises a launcher over the car for a moment, then spawns the homing missile in its place, passes
 * the target on and destroys itself. Nothing happens until setTarget gives a target, and setCar
 * must have been called by then, because the climb point is measured from the car.
 */
using UnityEngine;

public class MFollowMissileLoadingScript : MonoBehaviour {

    private Transform target { get; set; }
    public Transform missile;
    private Transform car { get; set; }
    public float startSpeed { get; set; }
    public float desaceleration;

    private bool instanciate = true;

    // Use this for initialization
    void Start () {
        startSpeed = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (target != null) {
            startSpeed += Time.deltaTime;
            startSpeed += Time.deltaTime;
            // startSpeed gains twice the frame time, so the climb lasts about 0.9 s; at 1.0 the
            // goal is 5 units above the car.
            if (startSpeed < 1.8f) {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(car.position.x, car.position.y + 3 + (startSpeed * 2), car.position.z), startSpeed * 3);
            } else if(instanciate){
                startSpeed = 0;
                instanciate = false;
                var instanciateProjectile = Instantiate(missile, transform.position, transform.rotation);
                if (target != null) {
                    instanciateProjectile.GetComponent<MFollowMissileScript>().setTargettemp(target);
                    target = null;
                }
                Destroy(gameObject);
            }    
        }
    }

    public void setTarget(Transform target) {
        this.target = target;
    }

    public void setCar(Transform car) {
        this.car = car;
    }
}
