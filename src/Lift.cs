/*
 * Places one lift car on levels spaced floorHeight apart above basementYPosition and moves it up
 * one level at a time. ElevatorUp stores the current level's position, increments the level and
 * computes the next level's position. UpdateLiftMovement, called each frame by the column with a
 * shared timer, lerps between the two and stops the rolls once the timer reaches the travel
 * duration. UpdateLiftLevel sends the car back to level 0 past the top. SetRollsSpeed sets the
 * rolls' speed and toggles their loop sound.
 */
using UnityEngine;

public class Lift : MonoBehaviour
{
    readonly static float basementYPosition = 0;
    readonly static float floorHeight = 3.5f;

    float currentSpeed;

    [SerializeField] PerpetualRotation[] rolls;
    [SerializeField] int currentLevel;

    [SerializeField] SoundData soundData;

    Vector3 lastPosition;
    Vector3 nextPosition;

    AudioRandomiser source;

    private void Start()
    {
        // currentLevel has already been set by LiftColumn.Awake when this Start runs. Example:
        // level 2 gives local y = 0 + 3.5 * 2 = 7, with x and z kept.
        lastPosition = new(transform.localPosition.x, basementYPosition + floorHeight * currentLevel, transform.localPosition.z);
        nextPosition = lastPosition;
        transform.localPosition = lastPosition;

        // source must be assigned before SetRollsSpeed, which uses it.
        source = GetComponent<AudioRandomiser>();

        SetRollsSpeed(0);
    }

    float pr_speed;
    private void Update()
    {
        // Rolls are updated only when currentSpeed differs from the last value applied, not every
        // frame.
        if (currentSpeed != pr_speed)
        {
            pr_speed = currentSpeed;
            SetRollsSpeed(pr_speed);
        }
    }

    public void SetCurrentLevel(int _level)
    {
        currentLevel = _level;
    }

    public void UpdateLiftLevel()
    {
        // With levelCount 7, a car at level 10 or higher goes back to level 0. This runs when
        // travel is complete, so the next UpdateLiftMovement, at t = 1, puts the car straight at
        // level 0.
        if (currentLevel >= LiftsManager.levelCount + 3)
        {
            currentLevel = 0;
            nextPosition = new(transform.localPosition.x, basementYPosition + floorHeight * currentLevel, transform.localPosition.z);
        }
    }

    public void UpdateLiftMovement(float elevatorSpeed, float currentElevatorTime)
    {
        // InverseLerp clamps, so the car stays at nextPosition after the travel time. With
        // elevatorSpeed 3 and 1.5 s elapsed, it is halfway.
        transform.localPosition = Vector3.Lerp(lastPosition, nextPosition, Mathf.InverseLerp(0, elevatorSpeed, currentElevatorTime));
        if (currentElevatorTime >= elevatorSpeed)
        {
            SetRollsSpeed(0);
        }
    }

    public void SetRollsSpeed(float _speed)
    {
        if (_speed != 0)
        {
            source.PlayLoop(soundData);
        }
        else
        {
            source.StopLoopAndSound();
        }

        for (int i = 0; i < rolls.Length; i++)
        {
            rolls[i].setRotationSpeed = _speed;
        }
    }

    public void ElevatorUp()
    {
        lastPosition = new(transform.localPosition.x, basementYPosition + floorHeight * currentLevel, transform.localPosition.z);
        currentLevel++;
        // Any nonzero speed also starts the loop sound in SetRollsSpeed.
        SetRollsSpeed(-100);
        nextPosition = new(transform.localPosition.x, basementYPosition + floorHeight * currentLevel, transform.localPosition.z);
    }
}
