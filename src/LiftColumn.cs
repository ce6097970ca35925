/*
 * Drives one column of lift cars with a shared travel timer. LiftUp sends every car up one level
 * and resets the timer. Update advances the timer up to the manager's elevatorSpeed, lets cars
 * wrap when travel ends, and moves every car each frame. It also switches and colors the column's
 * child lights for LiftsManager.
 */
using UnityEngine;

public class LiftColumn : MonoBehaviour
{
    [SerializeField] private Lift[] lifts;

    private float currentElevatorTime;

    private LiftsManager liftManager;

    private Light[] lights;

    private void Awake()
    {
        liftManager = GetComponentInParent<LiftsManager>();
        lights = GetComponentsInChildren<Light>();

        for (int i = 0; i < lifts.Length; i++)
        {
            // Cars are stacked top-down in the array: with 3 lifts, index 0 starts at level 2 and
            // index 2 at level 0. Doing this in Awake sets the levels before each Lift's Start
            // places its car.
            lifts[i].SetCurrentLevel(lifts.Length - (i + 1));
        }

        LightOff();
    }

    private void Update()
    {
        if (currentElevatorTime < liftManager.getElevatorSpeed)
        {
            currentElevatorTime += Time.deltaTime;

            if (currentElevatorTime >= liftManager.getElevatorSpeed)
            {
                for (int i = 0; i < lifts.Length; i++)
                {
                    lifts[i].UpdateLiftLevel();
                }
            }
        }

        for (int i = 0; i < lifts.Length; i++)
        {
            lifts[i].UpdateLiftMovement(liftManager.getElevatorSpeed, currentElevatorTime);
        }
    }

    public void LightOn(float playerYPosition, float upDistance, float downDistance)
    {
        for (int i = 0; i < lights.Length; i++)
        {
            // A light turns on when it is between downDistance below and upDistance above the
            // player. Example: a light at y 10 with upDistance 3 and downDistance 0 turns on for a
            // player between 7 and 10. Lights are never turned off here, only by LightOff.
            if (playerYPosition > lights[i].transform.position.y - upDistance && playerYPosition < lights[i].transform.position.y + downDistance)
            {
                lights[i].enabled = true;
            }
        }
    }

    public void LightOff()
    {
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].enabled = false;
        }
    }

    public void SetLightColor(Color color)
    {
        for (int j = 0; j < lights.Length; j++)
        {
            lights[j].color = color;
        }
    }

    public void LiftUp()
    {
        for (int i = 0; i < lifts.Length; i++)
        {
            lifts[i].ElevatorUp();
        }
        currentElevatorTime = 0;
    }
}
