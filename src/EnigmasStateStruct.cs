/*
 * Name and finished flag for one puzzle, as held in SaveManager.enigmasStates.
 */
using UnityEngine;

[System.Serializable]
public class EnigmasStateStruct
{
    public string name;
    public bool finish;
}
