/*
 * An asset holding one lift floor's timings, its Mentis list and its white-light count.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FloorLiftDifficulty", menuName = "ScriptableObjects/LiftDifficulty", order = 2)]
public class LiftDifficulty : ScriptableObject
{
    [Range(.1f, 10f)]
    public float timeWhileLightsOff;
    [Range(.1f, 20f)]
    public float timeBeforeLiftUp;
    public Mentis[] mentis;
    [Range(1f, 6f)]
    public int numberOfWhiteLights = 3;
    public int mantisCount {  get => mentis.Length; }

    public Mentis GetMentis(int _index)
    {
        // Reads from the end: with three entries, index 0 gives mentis[2] and index 2 gives
        // mentis[0].
        return mentis[mentis.Length - 1 - _index];
    }
}
