using UnityEngine;

[CreateAssetMenu(fileName = "PulseTuning", menuName = "ScriptableObjects/RumbleAdjustment/Pulse", order = 4)]
public class PulseRumbleAdjustment : ScriptableObject
{
    /// <summary>
    /// Motor strengths for one pulse; the 0.01 to 1 range matches the normalised motor speed of a
    /// gamepad.
    /// </summary>
    [Range(.01f, 1f)]
    public float lowFrequency;
    [Range(.01f, 1f)]
    public float highFrequency;
    [Range(.01f, 3f)]
    public float pulseInterval;
    [Range(.01f, 10f)]
    public float totalDuration;
}
