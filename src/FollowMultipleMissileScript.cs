/*
 * On start, treats the car nearest to this object as the shooter. It spawns one loading missile
 * for every car whose race position value is lower than the shooter's, each aimed at that car and
 * anchored to the shooter.
 */
using UnityEngine;

public class FollowMultipleMissileScript : MonoBehaviour
{

    Transform car, target;

    public Transform missileLoading;

    // Use this for initialization
    void Start()
    {

        RaceScriptNew race = GameObject.FindGameObjectWithTag("Race").GetComponent<RaceScriptNew>();
        Transform[] carros = race.getCars();

        float nearestDistance = float.MaxValue;
        foreach (Transform x in carros)
        {
            float distance = Vector3.Distance(transform.position, x.position);

            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                car = x;
            }
        }

        // Example: if the shooter's value is 3 and the others have 1, 2 and 4, two loaders are
        // spawned, aimed at the cars with 1 and 2.
        float pos = race.getCarPosition(car);

        for (int i = 0; i < carros.Length; i++)
        {
            if (race.getCarPosition(carros[i]) < pos)
            {
                Transform missile = Instantiate(missileLoading, transform.position, transform.rotation);

                missile.GetComponent<FollowMissileLoadingScript>().setTarget(carros[i]);
                missile.GetComponent<FollowMissileLoadingScript>().setCar(car);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
