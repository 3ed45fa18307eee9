/*
 * Every delay seconds, while the spawner has at most five children, schedules a ball. Two seconds
 * later a Resources sphere is spawned as a child just below the spawner and pushed along its up
 * axis. Once three or more children exist, the oldest child shrinks each frame and is destroyed
 * after half a second.
 */
using System.Collections;
using UnityEngine;

public class BallSpawner : MonoBehaviour
{
    public float force;
    public float delay;

    private GameObject ball;
    private float time;

    private void Start()
    {
        time = 0;
    }

    private void Update()
    {
        time += Time.deltaTime;
        // Because SpawnBall waits two seconds before instantiating, balls still pending are not
        // counted here.
        if (time >= delay && transform.childCount <= 5)
        {
            StartCoroutine(SpawnBall());
            time = 0;
        }

        if (transform.childCount >= 3)
        {
            transform.GetChild(0).localScale =
                new Vector3(
                    transform.GetChild(0).localScale.x - Time.deltaTime,
                    transform.GetChild(0).localScale.y - Time.deltaTime,
                    transform.GetChild(0).localScale.z - Time.deltaTime);
            Destroy(transform.GetChild(0).gameObject, 0.5f);
        }
    }

    private IEnumerator SpawnBall()
    {
        yield return new WaitForSeconds(2);
        ball = Instantiate((GameObject) Resources.Load("Itens/Sphere"), gameObject.transform);
        ball.transform.localPosition = new Vector3(0, -1.3f, 0);
        ball.GetComponent<Rigidbody>().AddForce(force * transform.up);
    }
}
