/*
 * Coordinates the lift columns for the light puzzle. It finds the player, works out which lift
 * level the player stands on, and switches and colors the column lights and light groups relative
 * to the player's height. It also sends chosen columns up. Levels are 3.5 units apart, starting at
 * firstLevel.
 */
using System.Collections.Generic;
using UnityEngine;

public class LiftsManager : MonoBehaviour
{
    public static readonly int levelCount = 7;

    [SerializeField] private float elevatorSpeed = 3;
    [SerializeField][Range(3,8)] private float lightsUpDistance = 3;
    [SerializeField][Range(0,8)] private float lightsDownDistance;

    [SerializeField] private LiftColumn[] liftColumn;
    [SerializeField] private Transform dollLiftParent;
    [SerializeField] private GameObject[] lightsGRP;

    private Transform playerTransform;

    public float getElevatorSpeed { get { return elevatorSpeed; } }
    public float firstLevel { get { return dollLiftParent.position.y - 0.94f; } }

    private void Start()
    {
        playerTransform = FindObjectOfType<PlayerMotor>().transform;

        GetComponent<Animator>().enabled = false;
    }
    
    public int FindPlayerLiftLevel()
    {
        // Checks levels 0 through levelCount, eight bands in all. Example: with firstLevel 0, a
        // player at y 8 is in band 2 (7 ≤ 8 < 10.5). A player outside every band gets -666.
        for (int i = 0; i < levelCount + 1; i++)
        {
            if (playerTransform.position.y >= firstLevel + i * 3.5f && playerTransform.position.y < firstLevel + ( i + 1 ) * 3.5f)
            {
                return i;
            }
        }
        return -666;
    }

    public void LightOn()
    {
        for (int i = 0; i < liftColumn.Length; i++)
        {
            liftColumn[i].LightOn(playerTransform.position.y, lightsUpDistance, lightsDownDistance);
        }
    }

    public void UpdateLightAmbiance()
    {
        for (int i = 0; i < lightsGRP.Length; i++)
        {
            // A group is active when it lies between lightsDownDistance below and lightsUpDistance
            // above the player, and every other group is turned off.
            if (playerTransform.position.y > lightsGRP[i].transform.position.y - lightsUpDistance &&
                playerTransform.position.y < lightsGRP[i].transform.position.y + lightsDownDistance)
            {
                lightsGRP[i].SetActive(true);
            }
            else lightsGRP[i].SetActive(false);
        }
    }

    public void LightOff()
    {
        for (int i = 0; i < liftColumn.Length; i++)
        {
            liftColumn[i].LightOff();
        }
    }

    public void SetLightColor(int i, Color color)
    {
        liftColumn[i].SetLightColor(color);
    }
  
    public void MoveLift(List<int> liftList)
    {
        for (int i = 0; i < liftList.Count; i++)
        {
            // liftList holds column indices. LiftLightsManager sends values 0 to 8, so liftColumn
            // needs at least nine entries.
            liftColumn[liftList[i]].LiftUp();
        }
    }
}
