/*
 * An asset of start and end values for the low and high frequencies plus a total duration, each
 * limited to 0.01–10 in the inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LinearTuning", menuName = "ScriptableObjects/RumbleAdjustment/Linear", order = 5)]
public class LinearRumbleAdjustment : ScriptableObject
{
    [Range(.01f, 10f)]
    public float lowFrequencyStart;
    [Range(.01f, 10f)]
    public float lowFrequencyEnd;
    [Range(.01f, 10f)]
    public float highFrequencyStart;
    [Range(.01f, 10f)]
    public float highFrequencyEnd;
    [Range(.01f, 10f)]
    public float totalDuration;
}
