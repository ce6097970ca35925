/*
 * Lights the LightSocle list one by one at a fixed interval, then invokes onSuccesEvent after the
 * last light's wait. The interval shrinks by timeSubstractStep each time a count in
 * lightCountForNextTimeStep is reached.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class LightLabyrinthe : MonoBehaviour
{
    [SerializeField]
    float timeForNextLight = 3;
    [SerializeField]
    float timeLightOn = 4;
    [SerializeField]
    float timeSubstractStep = .2f;
    float currentForNextLight = 4;

    [SerializeField]
    LightSocle[] lightsParcourt;

    [SerializeField]
    int[] lightCountForNextTimeStep;
    int currentStep = 0;

    [SerializeField]
    UnityEvent onSuccesEvent;

    public void StartLightsParcours()
    {
        currentForNextLight = timeForNextLight;
        currentStep = 0;
        // StartCoroutine cannot run on an inactive object, so the run is skipped in that case.
        if (gameObject.activeSelf)
        {
            StartCoroutine(LightsParcoursCoroutine());
        }
    }

    IEnumerator LightsParcoursCoroutine()
    {
        for (int i = 0; i < lightsParcourt.Length; i++)
        {
            // An empty socle stops the run without invoking success.
            if (!lightsParcourt[i].LightOn(currentForNextLight))
                break;

            // Thresholds are checked in order. With timeForNextLight 3, step 0.2 and thresholds
            // [4, 8], the wait drops to 2.8 after the fourth light and to 2.6 after the eighth.
            // The light that triggers a drop still stays lit for the interval from before the
            // drop.
            if (lightCountForNextTimeStep.Length > currentStep && lightCountForNextTimeStep[currentStep] == i + 1)
            {
                currentForNextLight -= timeSubstractStep;
                currentStep++;
            }

            yield return new WaitForSeconds(currentForNextLight);

            if (i == lightsParcourt.Length-1) onSuccesEvent?.Invoke();
        }
    }
}
