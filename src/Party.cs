/*
 * Holds a party's save data in memory: item states, puzzle flags by name, a music index and clock
 * keys. Start loads these from the save file through PartyData, or builds and writes fresh data,
 * then pushes everything into SaveManager and sets the static isLoaded. SaveParty reverses the
 * flow: it pulls the current values from SaveManager and writes them out through PartyData. In the
 * file, item states are the ints 0, 1 and 2; here they are PlaceableItemStateStruct.State values.
 */
using System.Collections.Generic;
using UnityEngine;

public class Party : MonoBehaviour
{
    [HideInInspector] public PlaceableItemStateStruct.State[] itemStates;
    public Dictionary<string,bool> enigmasStates;
    [HideInInspector] public int currentMusic;
    [HideInInspector] public MainClock_SaveStruct clockKeysStates;

    /// <summary>
    /// Static, so it reflects whichever Party last ran Awake or LoadParty. Awake clears it, and it
    /// turns true only at the end of LoadParty.
    /// </summary>
    public static bool isLoaded { get; private set; }

    private void Awake()
    {
        isLoaded = false;
    }

    private void Start()
    {
        // Start runs after every Awake in the scene, so a SaveManager already in the scene has
        // built its puzzle list before states are pushed into it.
        LoadParty();
    }

    public void LoadParty()
    {
        //load data
        if (PartyData.CheckIfFileExist())
        {
            // LoadDatas returns null if the file is missing. The private overload then logs and
            // leaves the fields unchanged.
            LoadParty(PartyData.LoadDatas());
        }
        else
        {
            // CreateNewParty does nothing outside play mode.
            CreateNewParty();
        }

        //set data on save manager
        if (Application.isPlaying)
        {
            // Puzzles are pushed before items. When a PlayerInteractor is found, SetEnigmasState
            // marks the items of finished puzzles as Used, and SetStateForItems then keeps those
            // Used states instead of overwriting them with saved ones.
            SaveManager.getInstance.SetStateForEnigmas(enigmasStates);
            SaveManager.getInstance.SetStateForItems(itemStates);
            SaveManager.getInstance.SetStateForMainCLock(clockKeysStates);
            SaveManager.getInstance.currentMusic = currentMusic;
        }

        isLoaded = true;
    }

    /// <summary>
    /// Converts file data into this component's fields. An int outside 0 to 2 leaves its slot at
    /// the enum default, NotFound.
    /// </summary>
    private void LoadParty(PartyData _data)
    {
        if (_data == null)
        {
            // An early return keeps whatever the fields held before.
            Debug.LogError("Fichier introuvable !");
            return;
        }

        // Item state
        itemStates = new PlaceableItemStateStruct.State[_data.itemsStates.Length];

        for (int i = 0; i < _data.itemsStates.Length; i++)
        {
            if (_data.itemsStates[i] == 0)
            {
                itemStates[i] = PlaceableItemStateStruct.State.NotFound;
            }
            else if (_data.itemsStates[i] == 1)
            {
                itemStates[i] = PlaceableItemStateStruct.State.InInventory;
            }
            else if (_data.itemsStates[i] == 2)
            {
                itemStates[i] = PlaceableItemStateStruct.State.Used;
            }
        }

        //enigma state
        enigmasStates = new Dictionary<string, bool>();

        for (int i = 0; i < _data.enigmasStates.Length; i++)
        {
            // Dictionary.Add throws ArgumentException if the file holds the same puzzle name
            // twice.
            enigmasStates.Add(_data.enigmasStates[i].name, _data.enigmasStates[i].isFinish);
        }

        //others datas
        currentMusic = _data.currentMusic;
        // Copies the keys so that this Party and the loaded PartyData hold separate arrays.
        clockKeysStates = new MainClock_SaveStruct(_data.mainClockStruct);
    }

    /// <summary>
    /// In play mode it overwrites the existing arrays in place, growing itemStates to SaveManager's
    /// length when a shorter list was loaded. In the editor it rebuilds everything from a
    /// SaveManager in the scene and writes empty clock keys, and writes nothing without one.
    /// </summary>
    public void SaveParty()
    {
        if (Application.isPlaying)
        {
            //take data in save Manager
            if (itemStates.Length < SaveManager.getInstance.itemStates.Length)
                System.Array.Resize(ref itemStates, SaveManager.getInstance.itemStates.Length);
            // Entries of itemStates beyond SaveManager's length keep their loaded values and are
            // still saved.
            for (int i = 0; i < SaveManager.getInstance.itemStates.Length; i++)
            {
                itemStates[i] = SaveManager.getInstance.itemStates[i].state;
            }

            for (int i = 0; i < SaveManager.getInstance.enigmasStates.Length; i++)
            {
                // Indexer assignment adds names the dictionary lacked and updates the rest. Names
                // no longer in SaveManager stay in the dictionary.
                enigmasStates[SaveManager.getInstance.enigmasStates[i].name] = SaveManager.getInstance.enigmasStates[i].finish;
            }

            currentMusic = SaveManager.getInstance.currentMusic;

            // Copies the keys from the live MainClock on SaveManager.
            clockKeysStates = new MainClock_SaveStruct(SaveManager.getInstance.mainClock);
        }
        else
        {
            // Searches the open scene rather than using getInstance, which would create a new
            // SaveManager when none exists.
            SaveManager _manager = FindObjectOfType<SaveManager>();

            if (_manager != null)
            {
                //take data in save Manager
                itemStates = new PlaceableItemStateStruct.State[_manager.itemStates.Length];
                for (int i = 0; i < _manager.itemStates.Length; i++)
                {
                    itemStates[i] = _manager.itemStates[i].state;
                }

                enigmasStates = new Dictionary<string, bool>();
                for (int i = 0; i < _manager.enigmasStates.Length; i++)
                {
                    // Add throws if two puzzles in SaveManager share a name.
                    enigmasStates.Add(_manager.enigmasStates[i].name, _manager.enigmasStates[i].finish);
                }

                currentMusic = _manager.currentMusic;

                // Editor saves always store twelve false keys, whatever the clock holds.
                clockKeysStates = MainClock_SaveStruct.CreateEmptyData();
            }
            else
            {
                Debug.LogWarning("Pas de systeme de sauvegarde !");
                return;
            }
        }

        //save them
        PartyData.SaveDatas(new PartyData(this));
    }    

    /// <summary>
    /// Builds default data sized to SaveManager's current lists, copies it into the fields and
    /// writes it at once, so the next load finds a file.
    /// </summary>
    public void CreateNewParty()
    {   
        if (!Application.isPlaying) { return; }

        PartyData _data = PartyData.CreateEmptyData();

        itemStates = new PlaceableItemStateStruct.State[_data.itemsStates.Length];
        for (int i = 0; i < itemStates.Length; i++)
        {   
            // Empty data holds only zeros, so every slot becomes NotFound.
            switch (_data.itemsStates[i]) 
            {
                case 0:
                    itemStates[i] = PlaceableItemStateStruct.State.NotFound;
                    break;

                case 1:
                    itemStates[i] = PlaceableItemStateStruct.State.InInventory;
                    break;

                case 2:
                    itemStates[i] = PlaceableItemStateStruct.State.Used;
                    break;

                default:
                    break;
            }
        }

        enigmasStates = new Dictionary<string, bool>();
        for (int i = 0; i < _data.enigmasStates.Length; i++)
        {   
            // The names come from SaveManager.enigmasStates, so duplicate puzzle names in the
            // scene make Add throw.
            enigmasStates.Add(_data.enigmasStates[i].name,_data.enigmasStates[i].isFinish);
        }

        currentMusic = 0;

        clockKeysStates = MainClock_SaveStruct.CreateEmptyData();

        //save them
        PartyData.SaveDatas(new PartyData(this));
    }

    /// <summary>
    /// Only removes the file. The fields here and in SaveManager keep their values.
    /// </summary>
    public void DeleteParty()
    {
        PartyData.DeleteFile();
    }
}
