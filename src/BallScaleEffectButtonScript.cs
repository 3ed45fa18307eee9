using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// After play, the scale shrinks from 1 to 0.7 at 1.7/s, about 0.18 s. Then a half-second fade to
/// alpha 0.1 starts and the scale grows at 2/s to 1.7, about 0.5 s, before snapping to 0.
/// </summary>
public class BallScaleEffectButtonScript : MonoBehaviour
{
    private bool enable;
    private bool down;
    private RawImage image;

    // Start is called before the first frame update
    private void Start()
    {
        enable = false;
        transform.localScale = new Vector3(0, 0, 0);
        image = transform.GetComponent<RawImage>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (enable)
        {
            if (down)
            {
                transform.localScale -= new Vector3(1.7f * Time.deltaTime, 1.7f * Time.deltaTime, 0);
                if (transform.localScale.x <= 0.7)
                {
                    image.CrossFadeAlpha(0.1f, 0.5f, true);
                    down = false;
                }
            }
            else
            {
                transform.localScale += new Vector3(2f * Time.deltaTime, 2f * Time.deltaTime, 0);
                if (transform.localScale.x >= 1.7)
                {
                    enable = false;
                    transform.localScale = new Vector3(0, 0, 0);
                }
            }
        }
    }

    public void play()
    {
        enable = true;
        down = true;
        // Restarts from full size and full alpha even mid-pulse, so each pulse is as visible as the first.
        transform.localScale = new Vector3(1, 1, 1);
        image.CrossFadeAlpha(1f, 0f, true);
    }
}
