/*
 * Serialized form of a party, written with JsonUtility to a single file, Darkest.room, under
 * Application.persistentDataPath. Items are stored as ints, and puzzles as an array of name and
 * flag pairs, because JsonUtility cannot serialize dictionaries. Music and clock keys are stored
 * alongside. The private constructor sizes default data to SaveManager's lists; the public one
 * converts a Party.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[System.Serializable]
public struct StateStruct
{
    public string name;
    public bool isFinish;

    public StateStruct(string _name, bool _isFinish)
    {
        name = _name;
        isFinish = _isFinish;
    }
}

[System.Serializable]
public class PartyData
{
    public int[] itemsStates;
    public StateStruct[] enigmasStates;
    public MainClock_SaveStruct mainClockStruct;
    public int currentMusic;

    public static PartyData CreateEmptyData()
    {
        return new PartyData();
    }

    private PartyData()
    {
        // Reads SaveManager.getInstance, so creating empty data creates a SaveManager if none
        // exists.
        itemsStates = new int[SaveManager.getInstance.itemStates.Length];
        for (int i = 0; i < itemsStates.Length; i++)
        {
            itemsStates[i] = 0;
        }

        enigmasStates = new StateStruct[SaveManager.getInstance.enigmasStates.Length];
        for (int i = 0; i < enigmasStates.Length; i++)
        {   
            enigmasStates[i] = new StateStruct(SaveManager.getInstance.enigmasStates[i].name, false);
        }

        currentMusic = 0;

        mainClockStruct = MainClock_SaveStruct.CreateEmptyData();
    }

    /// <summary>
    /// Inverse of Party's loading map: NotFound is 0, InInventory is 1, Used is 2.
    /// </summary>
    public PartyData(Party _party)
    {
        itemsStates = new int[_party.itemStates.Length];

        for (int i = 0; i < _party.itemStates.Length; i++)
        {
            if (_party.itemStates[i] == PlaceableItemStateStruct.State.NotFound)
            {
                itemsStates[i] = 0;
            }
            else if (_party.itemStates[i] == PlaceableItemStateStruct.State.InInventory)
            {
                itemsStates[i] = 1;
            }
            else if (_party.itemStates[i] == PlaceableItemStateStruct.State.Used)
            {
                itemsStates[i] = 2;
            }
        }

        List<StateStruct> _enigmasList = new List<StateStruct>();

        foreach (string _name in _party.enigmasStates.Keys)
        {
            // Entry order follows the dictionary's enumeration order.
            _enigmasList.Add(new StateStruct(_name, _party.enigmasStates[_name]));
        }

        enigmasStates = _enigmasList.ToArray();

        currentMusic = _party.currentMusic;

        mainClockStruct = new MainClock_SaveStruct(_party.clockKeysStates);
    }


    public static void SaveDatas(PartyData _data)
    {
        DeleteFile();

        string _path = Application.persistentDataPath + "/Darkest.room";
        Debug.Log("SAVE : Path : " + _path);

        File.WriteAllText(_path, JsonUtility.ToJson(_data));
    }

    public static PartyData LoadDatas()
    {
        string _path = Application.persistentDataPath + "/Darkest.room";
        Debug.Log("Load : Path : " + _path);

        if (File.Exists(_path))
        {
            return JsonUtility.FromJson<PartyData>(File.ReadAllText(_path));
        }
        else
        {
            Debug.LogError("Le fichier de sauvegarde n'existe pas !");
            // Party's private LoadParty handles this null by logging and keeping its fields.
            return null;
        }
    }

    public static void DeleteFile()
    {
        if (CheckIfFileExist())
        {
            File.Delete(Application.persistentDataPath + "/Darkest.room");
        }
    }

    public static bool CheckIfFileExist()
    {
        // Each method builds the same path on its own, so renaming the file means changing all
        // four.
        if (File.Exists(Application.persistentDataPath + "/Darkest.room"))
            return true;
        else
            return false;
    }
}
