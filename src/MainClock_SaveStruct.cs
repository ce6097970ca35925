/*
 * Serializable snapshot of a clock's boolean keys. Each constructor copies the source array
 * element by element into a new array, so the snapshot shares no storage with its source.
 * CreateEmptyData gives twelve keys, all false.
 */
using UnityEngine;

[System.Serializable]
public struct MainClock_SaveStruct
{
    public bool[] keys;

    public MainClock_SaveStruct(bool[] _keys)
    {
        keys = new bool[_keys.Length];

        for (int i = 0; i < _keys.Length; i++)
        {
            keys[i] = _keys[i];
        }
    }

    public MainClock_SaveStruct(MainClock _mainClock)
    {
        keys = new bool[_mainClock.keys.Length];

        for (int i = 0; i < _mainClock.keys.Length; i++)
        {
            keys[i] = _mainClock.keys[i];
        }
    }

    /// <summary>
    /// Party uses this copy so its keys stay separate from those held by a PartyData.
    /// </summary>
    public MainClock_SaveStruct(MainClock_SaveStruct _mainClock)
    {
        keys = new bool[_mainClock.keys.Length];

        for (int i = 0; i < _mainClock.keys.Length; i++)
        {
            keys[i] = _mainClock.keys[i];
        }
    }

    public static MainClock_SaveStruct CreateEmptyData()
    {
        return  new MainClock_SaveStruct(new bool[12]);
    }
}
