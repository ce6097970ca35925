/*
 * Makes a light flicker by switching between a low phase (light off) and a high phase (light on).
 * Each phase lasts a random time drawn from its own min–max range. Update adds frame time to a
 * single timer. When the current phase's time is reached, it flips the phase, draws the next
 * phase's time, zeroes the timer and switches lightOnOff.
 */
using UnityEngine;

public class DefectLight : MonoBehaviour
{
    [SerializeField]
    private float minTimeLow;
    [SerializeField]
    private float maxTimeLow;
    [SerializeField]
    private float minTimeHigh;
    [SerializeField]
    private float maxTimeHigh;

    [SerializeField]
    private LightOnOff lightOnOff;

    /// <summary>
    /// Starts false, so the first phase is high. The light itself is not switched at start, only at
    /// the first transition.
    /// </summary>
    private bool currentIsLow;
    private float currentTimeLow;
    private float currentTimeHigh;
    private float timer;

    public bool isHigh => !currentIsLow;

    // Start is called before the first frame update
    void Start()
    {
        currentTimeHigh = Random.Range(minTimeHigh, maxTimeHigh);
        currentTimeLow = Random.Range(minTimeLow, maxTimeLow);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if(currentIsLow)
        {
            if(timer >= currentTimeLow)
            {
                currentIsLow = false;

                // Only the phase that is starting gets a new time. The other keeps its last draw
                // until its own phase begins.
                currentTimeHigh = Random.Range(minTimeHigh, maxTimeHigh);
                timer = 0f;

                lightOnOff.SetToOn(true);
            }
        }
        else
        {
            if (timer >= currentTimeHigh)
            {
                currentIsLow = true;

                currentTimeLow = Random.Range(minTimeLow, maxTimeLow);
                timer = 0f;

                lightOnOff.SetToOn(false);
            }
        }
    }
}
