/*
 * Homes a missile toward a point one unit above its target and, on striking a car, spawns
 * explosion and smoke and destroys itself. A target handed over by setTargettemp wins over the one
 * read from CarSkills.target at Start. A car without a child named BubbleForce(Clone) is also
 * tilted and lifted one unit.
 */
using UnityEngine;

public class MFollowMissileScript : MonoBehaviour {

    private Transform target;
    private Transform targetTemp;
    public Transform explosion;
    public Transform smoke;
    public float speed;
    // Use this for initialization

    void Start () {
        target = CarSkills.target;
    }
	
	// Update is called once per frame
	void Update () {
        if (targetTemp != null) {
            // MoveTowards caps each move at speed times the frame time and stops at the point, so
            // the missile never overshoots it.
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(targetTemp.position.x, targetTemp.position.y + 1f, targetTemp.position.z), step);
            transform.LookAt(targetTemp);
        } else if (target != null) {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.position.x, target.position.y + 1f, target.position.z), step);
            transform.LookAt(target);
        }  
    }

    void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag == "Car") {
            if (col.transform.Find("BubbleForce(Clone)") == null) {
                col.transform.Rotate(10, 0, 10);
                col.transform.position = new Vector3(col.transform.position.x, col.transform.position.y + 1f, col.transform.position.z);
            }
            Instantiate(explosion, transform.position, col.transform.rotation);
            Instantiate(smoke, transform.position, col.transform.rotation);
            Destroy(transform.gameObject);
        }
    }

    public void setTargettemp(Transform targetTemp) {
        this.targetTemp = targetTemp;
    }
}
