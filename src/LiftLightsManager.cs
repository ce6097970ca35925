/*
 * Runs the lift light puzzle as a timed four-state machine on one countdown. From OFF, the lights
 * near the player come on and a round begins. The round shows mantisCount random patterns of white
 * columns from the current LiftDifficulty, then one pattern of numberOfWhiteLights columns. After
 * its delay, the columns in that last pattern rise through LiftsManager.MoveLift. When they
 * arrive, the player's level is read, the difficulty for that level is chosen and the lights go
 * dark until the next round. At level levelCount or higher, the puzzle ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class LiftLightsManager : MonoBehaviour
{
    [SerializeField] private LiftDifficulty[] liftDifficulties;

    private AudioSource source;

    public int currentPlayerLevel { get; private set; }
    private float currentPaternTime;

    private int currentMantisIndex;
    private bool enigmaFinished;
    enum LightsState {OFF, MANTIS, CORRECT, MOVEUP};
    private LightsState lightsState;

    private List<int> currentPaternList;
    private LiftDifficulty currentLiftDifficulty;
    private LiftsManager liftsManager;

    private void Start()
    {
        liftsManager = GetComponent<LiftsManager>();
        source = GetComponent<AudioSource>();

        currentLiftDifficulty = liftDifficulties[0];

        LightsOff();

        // The first round begins after timeBeforeLiftUp with the lights off.
        currentPaternTime = currentLiftDifficulty.timeBeforeLiftUp;
        currentMantisIndex = currentLiftDifficulty.mantisCount;
    }

    // Update is called once per frame
    void Update() {
        // Each state refills the countdown for the next state. A delay of zero leaves it at or
        // below zero, which halts the cycle.
        if ((currentPaternTime > 0) && !enigmaFinished)
        {
            currentPaternTime -= Time.deltaTime;

            if (currentPaternTime <= 0)
            {
                switch (lightsState)
                {
                    case LightsState.OFF:
                        LightsOn();
                        // The mantis count is reset each round, so every round shows the mantis
                        // patterns again before the one that moves the lifts.
                        currentMantisIndex = currentLiftDifficulty.mantisCount;
                        currentPaternList = LightsPatern();
                        liftsManager.UpdateLightAmbiance();

                        source.Play();
                        break;

                    case LightsState.MANTIS:
                        currentPaternList = LightsPatern();

                        source.Play();
                        break;

                    case LightsState.CORRECT:
                        currentPaternTime += liftsManager.getElevatorSpeed;
                        // Only the columns from the final pattern rise; mantis rounds return empty
                        // lists.
                        liftsManager.MoveLift(currentPaternList);
                        lightsState = LightsState.MOVEUP;
                        break;

                    case LightsState.MOVEUP:
                        currentPlayerLevel = liftsManager.FindPlayerLiftLevel();

                        // The bounds check keeps the previous difficulty when the player is on no
                        // known level, including the negative value FindPlayerLiftLevel returns.
                        if (currentPlayerLevel >= 0 && currentPlayerLevel < liftDifficulties.Length)
                        {
                            currentLiftDifficulty = liftDifficulties[currentPlayerLevel];
                        }

                        if (currentPlayerLevel >= LiftsManager.levelCount)
                        {
                            EnigmaFinished();
                            return;
                        }

                        LightsOff();
                        currentPaternTime += currentLiftDifficulty.timeWhileLightsOff;
                        lightsState = LightsState.OFF;
                        break;

                    default:
                        break;
                }
            }
        }
    }
    
    private void LightsOn()
    {
        liftsManager.LightOn();
    }

    private void LightsOff()
    {
        liftsManager.LightOff();
    }

    private List<int> LightsPatern()
    {
        // Mantis entries are used from index mantisCount - 1 down to 0, and each sets the timer
        // rather than adding to it. Example: with mantisCount 2, GetMentis(1) and then
        // GetMentis(0) come before the final pattern.
        if (currentMantisIndex > 0)
        {
            currentMantisIndex--;
            currentPaternTime = currentLiftDifficulty.GetMentis(currentMantisIndex).lightsTime;
            lightsState = LightsState.MANTIS;
            LightColorChanging(currentLiftDifficulty.GetMentis(currentMantisIndex).lightsCount);
            return new List<int>();
        }
        else
        {
            currentPaternTime += currentLiftDifficulty.timeBeforeLiftUp;
            lightsState = LightsState.CORRECT;
            return LightColorChanging(currentLiftDifficulty.numberOfWhiteLights);
        }
    }

    private List<int> LightColorChanging(int _lightCount)
    {
        List<int> result = GetRandomList(_lightCount);

        // Nine columns are assumed: index i colors liftColumn[i], white if chosen and red
        // otherwise.
        for (int i = 0; i < 9; i++)
        {
            if (result.Contains(i))
            {
                liftsManager.SetLightColor(i, Color.white);
            }
            else
            {
                liftsManager.SetLightColor(i, Color.red);
            }
        }

        return result;
    }
    
    public void EnigmaFinished()
    {
        enigmaFinished = true;
        LightsOff();
    }

    static private List<int> GetRandomList(int numberOfLights)
    {
        List<int> list = new();
        for (int j = 0; j < numberOfLights; j++)
        {
            // Integer Random.Range excludes 9, giving 0 to 8. A duplicate steps j back to retry,
            // so numberOfLights must not exceed 9 or the loop never ends.
            int n = Random.Range(0, 9);
            if (!list.Contains(n))
            {
                list.Add(n);
            }
            else
            {
                j--;
            }
        }
        return list;
    }
}
