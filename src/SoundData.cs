/*
 * An asset holding a list of clips and handing out one at random.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SoundDatas", menuName = "Sound/SoundDatas")]
public class SoundData : ScriptableObject
{
    [SerializeField]
    public AudioClip[] clips;
    

    /// <summary>
    /// Random.Range on ints excludes the maximum, so every index from 0 to Length-1 can come up; an
    /// empty array throws.
    /// </summary>
    public AudioClip getRandomClip { get => clips[Random.Range(0, clips.Length)]; }
}
