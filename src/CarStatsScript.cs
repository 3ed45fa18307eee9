/*
 * Animates the Image's fill amount toward progress divided by total: setProgressColor stores both
 * values and starts the animation, and Update moves fill half a unit per second toward that ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarStatsScript : MonoBehaviour {

    float progressTotal {
        get;
        set;
    }

    float progress {
        get;
        set;
    }
        
    bool start {
        get;
        set;
    }

    float fill;

	// Use this for initialization
	void Start () {
        fill = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (start) {
            // Stops once one more frame's step would reach or pass the target, e.g. fill 0.50,
            // target 0.49, deltaTime 0.02 gives 0.49 and then 0.47 <= 0.49 ends it.
            if (fill >= progress / progressTotal) {
                fill -= Time.deltaTime / 2;
                if ((fill - Time.deltaTime) <= progress / progressTotal)
                    start = false;
            } else {
                fill += Time.deltaTime / 2;
                if ((fill + Time.deltaTime) >= progress / progressTotal)
                    start = false;
            }
            transform.GetComponent<Image>().fillAmount = fill;
        }
	}

    public void setProgressColor(float progress,float total) {
        this.progress = progress;
        this.progressTotal = total;
        start = true;
        transform.GetComponent<Image>().fillAmount = fill;
    }

}
