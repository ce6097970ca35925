/*
 * Asset holding the two motor strengths and the total time for a constant rumble, which
 * RumbleManager reads when its type is CONSTANT.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ConstantTuning", menuName = "ScriptableObjects/RumbleAdjustment/Constant", order = 3)]
public class ConstantRumbleAdjustment : ScriptableObject
{
    [Range(0.01f, 1)]
    public float lowFrequency;
    [Range(0.01f, 1)]
    public float highFrequency;
    [Range(0.01f, 10)]
    public float totalDuration;
}
