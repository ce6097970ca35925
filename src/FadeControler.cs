using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen Image that fades the view to its colour (black at death) and back. Only its alpha
/// changes; a new fade stops the one running.
/// </summary>
[RequireComponent(typeof(Image))]
public class FadeControler : MonoBehaviour
{
    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    /// <summary>
    /// Alpha from 0 to 1 over _time seconds. TimeManager calls FadeIn(3f) when the life timer ends.
    /// </summary>
    public void FadeIn(float _time)
    {
        StartFade(0f, 1f, _time);
    }

    /// <summary>
    /// Alpha from 1 to 0 over _time seconds. TimeManager calls FadeOut(0.2f) once the player is
    /// killed.
    /// </summary>
    public void FadeOut(float _time)
    {
        StartFade(1f, 0f, _time);
    }

    private void StartFade(float _from, float _to, float _time)
    {
        StopAllCoroutines();
        StartCoroutine(FadeCoroutine(_from, _to, _time));
    }

    /// <summary>
    /// Scaled time, as TimeManager waits its 3 seconds with WaitForSeconds. The last frame sets
    /// exactly _to; with _time &lt;= 0 it is set at once.
    /// </summary>
    private IEnumerator FadeCoroutine(float _from, float _to, float _time)
    {
        float timer = 0f;
        SetAlpha(_from);

        while (timer < _time)
        {
            yield return null;
            timer += Time.deltaTime;
            SetAlpha(Mathf.Lerp(_from, _to, timer / _time));
        }

        SetAlpha(_to);
    }

    private void SetAlpha(float _alpha)
    {
        image.color = new Color(image.color.r, image.color.g, image.color.b, _alpha);
    }
}
