/*
 * Fades every child UI Image along an alpha curve once per Appear call, then hides the object
 * again. Start sets all the images transparent and deactivates the object. Appear reactivates it
 * and starts a coroutine, which advances a progress value from 0 to 1 over alphaTime seconds and
 * feeds the curve's output to the alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpriteTransparancyController : MonoBehaviour
{
    private Image[] images;

    [SerializeField] private float alphaTime;
    [SerializeField] private AnimationCurve curve;

    private float currentTime;

    void Start()
    {
        images = GetComponentsInChildren<Image>();
        SetAlpha(0);
        gameObject.SetActive(false);
    }

    public void Appear()
    {
        // currentTime is 0 when idle and above 0 during a fade, so Appear calls made mid-fade are
        // ignored.
        if (currentTime <= 0)
        {
            gameObject.SetActive(true);
            StartCoroutine(AppeartCoroutine());
        }
    }

    private IEnumerator AppeartCoroutine()
    {
        currentTime = 0;
        while (currentTime < 1)
        {
            // With alphaTime 2, progress rises by deltaTime/2 per frame and reaches 1 after about
            // two seconds. The last curve sample can land slightly past 1.
            currentTime += Time.deltaTime * (1 / alphaTime);
            SetAlpha(curve.Evaluate(currentTime));
            yield return null;
        }
        // Resetting to 0 lets the next Appear call start a new fade.
        currentTime = 0;

        gameObject.SetActive(false);
    }

    private void SetAlpha(float _alpha)
    {
        for (int i = 0; i < images.Length; i++)
        {
            images[i].color = new Color(
                images[i].color.r,
                images[i].color.g,
                images[i].color.b,
                _alpha
                );
        }
    }
}
