/*
 * Reveals the first six children one by one, roughly every 0.1 s starting 0.03 s after Start, and
 * keeps earlier ones active. Each frame re-activates every child already due, so a child switched
 * off elsewhere comes back on the next frame. The object needs at least six children, or GetChild
 * throws.
 */
using UnityEngine;

public class FinishStarterScript : MonoBehaviour
{

    float time;
    // Use this for initialization
    void Start()
    {
        time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
        time += Time.deltaTime;

        // Thresholds are checked from latest to earliest, so exactly one branch runs per frame and
        // it covers every child due by then; after 0.53 s all six are set active every frame.
        if(time > 0.53f )
        {
            transform.GetChild(5).gameObject.SetActive(true);
            transform.GetChild(4).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(true);

        }
        else if(time >0.43f)
        {
            transform.GetChild(4).gameObject.SetActive(true);
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else if(time >0.33f)
        {
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else if(time > 0.23f)
        {
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else if(time > 0.13f)
        {
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else if(time > 0.03f)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
