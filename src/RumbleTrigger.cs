/*
 * Rumbles through the scene's Rumbler when a collider tagged Player enters. Boolean flags choose
 * the mode, and Update keeps at most one of them set, with constant ranked above pulse and pulse
 * above linear. Constant and pulse modes use only the start frequencies.
 */
using UnityEngine;

public class RumbleTrigger : MonoBehaviour
{
    [Header("Type of Rumble")]
    [SerializeField] bool constant;
    [SerializeField] bool pulse;
    [SerializeField] bool linear;

    [Header("Frequencies")]
    [SerializeField, Range(0.1f, 1)] private float lowFrequencyStart;
    [SerializeField, Range(0.1f, 1)] private float lowFrequencyEnd;
    [SerializeField, Range(0.1f, 1)] private float highFrequencyStart;
    [SerializeField, Range(0.1f, 1)] private float highFrequencyEnd;

    [Header("Time")]
    [SerializeField, Range(0.1f, 3)] private float pulseInterval;
    [SerializeField, Range(0.1f, 10)] private float totalDuration;

    private Rumbler rumbler;

    private void Start()
    {
        rumbler = FindObjectOfType<Rumbler>();
    }

    private void Update()
    {
        // Trace: with pulse and linear both ticked, pulse wins, and linear is cleared on the next
        // frame.
        if (constant) 
        {
            pulse = false;
            linear = false;
            return; 
        }

        if (pulse) 
        {
            constant = false;
            linear = false;
            return;
        }

        if (linear)
        {
            constant = false;
            pulse= false;
            return;
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            if (constant) { rumbler.RumbleConstant(lowFrequencyStart, highFrequencyStart, totalDuration); }

            if (pulse) { rumbler.RumblePulse(lowFrequencyStart, highFrequencyStart, pulseInterval, totalDuration); }

            if (linear) { rumbler.RumbleLinear(lowFrequencyStart, lowFrequencyEnd, highFrequencyStart, highFrequencyEnd, totalDuration); }
        }
    }
}
