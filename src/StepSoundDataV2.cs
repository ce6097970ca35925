/*
 * An asset pairing walking and running SoundData with a PhysicMaterial.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "TypeOfStepSound", menuName = "Sound/StepSoundsDataV2")]
public class StepSoundDataV2 : ScriptableObject
{
    public SoundData soundDataWalking;
    public SoundData soundDataRunning;
    public PhysicMaterial physicalMaterial;
}
