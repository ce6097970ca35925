/*
 * Writes a distortion strength and a spread into this renderer's material on Start and on each
 * assignment to setDistortion. StartDisapearDistortion fades the strength from 1 to 0 over the
 * given seconds in a coroutine, which is stopped on destroy.
 */
using System.Collections;
using UnityEngine;

public class Distortion : MonoBehaviour
{

    private Renderer rend;

    [SerializeField]
    private float distortion;
    [SerializeField]
    private Vector2 spread;

    private float disapearTime;

    public float setDistortion
    {
        set
        {
            distortion = value;
            // Each assignment writes both properties and reuses the stored spread.
            SetRendering(distortion, spread);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        
        SetRendering(distortion, spread);
    }

    private void SetRendering(float _distortion, Vector2 _sread)
    {
        // Reading rend.material gives this renderer its own material instance, so other renderers
        // that share the asset are not changed.
        rend.material.SetFloat("_HeatDistortion", _distortion);
        rend.material.SetVector("_DistortionSpeed", _sread);
    }

    
    public void StartDisapearDistortion(float _time)
    {
        StartCoroutine(DisapearCoroutine(_time));
    }

    IEnumerator DisapearCoroutine(float _timer)
    {
        float timer = _timer;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            // Example: with _timer 2 and 0.5 s left, the value is 0.25. On the last pass timer is
            // at or below 0, so InverseLerp clamps and the final value is exactly 0.
            setDistortion = Mathf.InverseLerp(0, _timer, timer);
            yield return null;
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
