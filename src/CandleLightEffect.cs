/*
 * Flickers the attached Light by moving its intensity between a lower and an upper end. Update
 * interpolates as the cycle timer runs down. When the timer runs out, NewCycle draws a new cycle
 * length and alternately replaces the lower or the upper end, keeping it inside the serialized
 * range.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class CandleLightEffect : MonoBehaviour
{
    private float currentCycleTime = .2f;
    private float currentMaxIntensity;
    private float currentMinIntensity;
    private float currentIntensity;
    private bool toMax = true;
    [SerializeField]
    private float minIntensity = 230f;
    [SerializeField]
    private float maxIntensity = 760f;
    [SerializeField]
    private float minCycleTime = 0.1f;
    [SerializeField]
    private float maxCycleTime = 0.4f;
    private Light theLght;


    [SerializeField]
    private ParticleSystem[] flam;

    private void PlayParticle()
    {
        for (int i = 0; i < flam.Length; i++)
            flam[i].Play();
    }
    private void StopParticle()
    {
        for (int i = 0; i < flam.Length; i++)
            flam[i].Stop();
    }
    private void Start()
    {
        theLght = GetComponent<Light>();
        PlayParticle();
        // Starts at the midpoint of the range, e.g. 495 for 230 and 760, which is also the first
        // upper end.
        currentIntensity = Mathf.Lerp(minIntensity, maxIntensity, 0.5f);
        currentMaxIntensity = currentIntensity;
        NewCycle();
    }
    private void Update()
    {
        currentCycleTime -= Time.deltaTime;
        // t measures the remaining time against a fixed 0.2 s and stays 1 above that; t=1 gives
        // the end drawn last, t=0 the other end.
        if(toMax)
            currentIntensity = Mathf.Lerp(currentMinIntensity, currentMaxIntensity, Mathf.InverseLerp(0f, .2f, currentCycleTime));
        else
            currentIntensity = Mathf.Lerp(currentMaxIntensity, currentMinIntensity, Mathf.InverseLerp(0f, .2f, currentCycleTime));
        
        if (currentCycleTime <= 0f)
            NewCycle();

        theLght.intensity = currentIntensity;
    }
    private void NewCycle()
    {
        currentCycleTime = Random.Range(minCycleTime, maxCycleTime);
        if (toMax)
            currentMinIntensity = Random.Range(minIntensity, currentMaxIntensity);
        else
            currentMaxIntensity = Random.Range(currentMinIntensity, maxIntensity);

        toMax = !toMax;
    }
}
