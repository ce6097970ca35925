/*
 * While startTransition is set, advances a timer and writes the curve value at the elapsed
 * fraction, doubled, to the material's _Transition property. At transitionTime it clears the flag
 * and resets the timer, so setting the flag again replays the transition.
 */
using UnityEngine;

public class GhostTransition : MonoBehaviour
{
    private Renderer rend;

    [SerializeField] private float transitionTime = 15;
    private float currentTransition;
    [SerializeField] private bool startTransition = false;
    [SerializeField] private AnimationCurve curve;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (startTransition)
        {
            currentTransition += Time.deltaTime;
            // Example: with transitionTime 15, at 7.5 s the fraction is 0.5 and the value is
            // curve(0.5) * 2; a curve from 0 to 1 yields 0 to 2.
            float value = curve.Evaluate(Mathf.InverseLerp(0, transitionTime, currentTransition)) * 2;

            rend.material.SetFloat("_Transition", value);
            
            
        }

        // Checked outside the flag; after the reset, the last value written stays on the material.
        if (currentTransition >= transitionTime)
        {
            startTransition = false;
            currentTransition = 0;
        }
    }
}
