/*
 * Makes a light flicker. When min and max are both nonzero, Update sets posteLight's intensity to
 * a random value between them about every 0.2 seconds, with lightTimer holding the time of the
 * last change.
 */
using UnityEngine;

public class PosteScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        lightTimer = 0;
        tempMax = max;
        tempMin = min;
    }

    // Update is called once per frame
    void Update()
    {
        if (min != 0 && max != 0)
        {
            if (lightTimer == 0)
            {
                // A zero timer is only stamped here, so the first change comes 0.2 s later.
                lightTimer = Time.time;
            }
            else if ((Time.time - lightTimer) > 0.2 && posteLight != null)
            {
                posteLight.intensity = Random.Range(min, max);
                lightTimer = Time.time;
            }
        }
    }

    public Light posteLight;
    public float min;
    public float max;
    public float lightTimer;
    private float tempMin;
    private float tempMax;
    private bool revert;
    private float revertTimer;
    private float tempTimer;
}
