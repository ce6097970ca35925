using UnityEngine;

/// <summary>
/// Sound a K7 tape plays on the TV when channel A shows texture_A_Value and channel B shows
/// texture_B_Value.
/// </summary>
[System.Serializable]
public class K7Sound
{
    public AudioClip clip;
    public int texture_A_Value;
    public int texture_B_Value;
}
