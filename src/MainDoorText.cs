/*
 * Fades a renderer's material in or out by driving its _Disparition float through an animation
 * curve, with one coroutine running at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainDoorText : MonoBehaviour
{
    [SerializeField]
    private Renderer rend;

    [SerializeField]
    private float appearTime;
    [SerializeField]
    private AnimationCurve curve;

    /// <summary>
    /// Progress shared by both coroutines, so reversing mid-fade continues from the current point
    /// instead of restarting.
    /// </summary>
    float currentTime;

    bool toView;

    Coroutine currentCoroutine;


    private void Start()
    {
        rend.material.SetFloat("_Disparition", 0f);
    }
    public void Appear(bool _view)
    {
        // Repeated requests for the same direction are ignored, so a running fade is not
        // restarted.
        if (toView == _view)
        {
            return;
        }
        toView = _view;

        if (currentCoroutine != null)
        {
            StopCoroutine(currentCoroutine);
        }


        if (toView)
        {
            currentCoroutine = StartCoroutine(AppeartCoroutine());
        }
        else
        {
            currentCoroutine = StartCoroutine(DisappeartCoroutine());
        }
    }

    IEnumerator AppeartCoroutine()
    {
        while (currentTime < 1)
        {
            // Advances by 1/appearTime per second; for example, appearTime 2 reaches 1 after 2
            // seconds.
            currentTime += Time.deltaTime * (1 / appearTime);

            rend.material.SetFloat("_Disparition", curve.Evaluate(currentTime));
            yield return null;
        }
    }

    IEnumerator DisappeartCoroutine()
    {
        while (currentTime >= 0)
        {
            currentTime -= Time.deltaTime * (1 / appearTime);
            rend.material.SetFloat("_Disparition", curve.Evaluate(currentTime));

            yield return null;
        }
    }
}
