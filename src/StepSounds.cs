/*
 * A persistent singleton that picks and plays a footstep clip for the surface under the player.
 * FindSounds looks for the entry whose material name, suffixed with " (Instance)", equals the
 * given material's name. It then sets clip, volume and pitch on the caller's audio source from the
 * movement state and speed, and plays it.
 */
using UnityEngine;

public class StepSounds : MonoBehaviour
{
    static StepSounds instance;
    public static StepSounds getInstance {
        get{
            if(instance == null)
            {
                Debug.Log("Création d'un 'StepSounds' dans la scene");
                // AddComponent runs Awake at once, which assigns instance, so the getter returns
                // the new component.
                new GameObject("StepSounds").AddComponent(typeof(StepSounds));
            }

            return instance;
        }
    }

    [SerializeField, Range(0,1)] private float stepVolume;

    [SerializeField] StepSoundDataV2[] stepSounds;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // The object survives scene loads, and any later copy destroys itself in the else
            // branch.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Debug.Log("Suprression d'une instance 'StepSounds' car celle ci est déjà présente !");
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void FindSounds(PhysicMaterial physicalMaterial, float playerSpeed, PlayerMotor.MovementState movementState, AudioSource playerStepSource)
    {
        if (stepSounds == null) return;
        if (physicalMaterial == null) return;

        foreach (StepSoundDataV2 soundData in stepSounds)
        {
            // The given material's name must carry the " (Instance)" suffix to match, and only the
            // first matching entry is used.
            if (soundData.physicalMaterial.name + " (Instance)" == physicalMaterial.name)
            {
                switch (movementState)
                {
                    case PlayerMotor.MovementState.ON_WALKING:
                        playerStepSource.clip = soundData.soundDataWalking.getRandomClip;
                        playerStepSource.volume = playerSpeed * stepVolume;
                        break;
                    case PlayerMotor.MovementState.ON_RUNNING:
                        playerStepSource.clip = soundData.soundDataRunning.getRandomClip;
                        playerStepSource.volume = playerSpeed * stepVolume;
                        break;
                    case PlayerMotor.MovementState.ON_CROUCHING:
                        playerStepSource.clip = soundData.soundDataWalking.getRandomClip;
                        // Crouching reuses the walking clips at 40% volume: speed 0.5 with
                        // stepVolume 0.8 gives 0.16.
                        playerStepSource.volume = playerSpeed * stepVolume * 0.4f;
                        break;
                }

                // Pitch is randomised by ±10% and scaled by speed, so at speed 0 it is 0. Other
                // movement states skip the switch but still replay whatever clip the source
                // already holds.
                playerStepSource.pitch = Random.Range(0.9f, 1.1f) * playerSpeed;
                playerStepSource.Play();

                return;
            }
        }
    }
}
