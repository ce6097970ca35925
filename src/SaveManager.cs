/*
 * Scene singleton holding the live save state: item states, puzzle flags, a music index and a
 * MainClock taken from its parents. getInstance creates a GameObject with this component if none
 * exists. Awake registers the first instance, destroys later duplicates and builds the puzzle
 * list. Party pushes loaded data in through SetStateForEnigmas, SetStateForItems and
 * SetStateForMainCLock, which also apply it to scene objects, and reads the arrays back when
 * saving.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run and read by every getInstance call.
    /// </summary>
    private static SaveManager instance;
    public delegate void OnElectricityBack();
    public OnElectricityBack onElectricityBack;

    private bool pr_isElectricityBack;

    [SerializeField] public PlaceableItemStateStruct[] itemStates;
    [SerializeField] public EnigmasStateStruct[] enigmasStates;

    public int currentMusic;
    public MainClock mainClock;

    public static SaveManager getInstance
    {
        get
        {
            // AddComponent runs Awake immediately, which assigns instance, so the new component is
            // returned.
            if (instance == null)
            {
                Debug.Log("Création d'un 'SaveManager' dans la scene");
                GameObject _ob = new GameObject("SaveManager");
                _ob.AddComponent(typeof(SaveManager));
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.Log("Suprression d'une instance 'SaveManager' car celle ci est déjà présente !");
            // Destroys the duplicate's whole GameObject, along with any other components on it.
            Destroy(gameObject);
            return;
        }

        // Building the list in Awake means it exists before any Start, such as Party's, pushes
        // saved flags into it.
        CreateEnigmasList();
    }

    private void Start()
    {
        // The clock is set only here, so SetStateForMainCLock needs this Start to have run first.
        mainClock = GetComponentInParent<MainClock>();
    }

    #region Inventory
    private PlayerInteractor pr_player;
    /// <summary>
    /// Cached after the first successful find. While no PlayerInteractor exists, every access
    /// searches the scene again.
    /// </summary>
    private PlayerInteractor player
    {
        get
        {
            if (pr_player == null)
            {
                pr_player = FindObjectOfType<PlayerInteractor>();
            }

            return pr_player;
        }
    }
    public bool isElectricity
    {
        get
        {
            return pr_isElectricityBack;
        }
        // Setting true notifies every subscriber each time, even if the flag was already true.
        // Setting false notifies no one.
        private set
        {
            pr_isElectricityBack = value;

            if (pr_isElectricityBack)
            {
                if (onElectricityBack != null)
                {
                    onElectricityBack.Invoke();
                }
            }
        }
    }
    public void ActiveElectricity()
    {
        isElectricity = true;
    }

    /// <summary>
    /// Rebuilds only the puzzle list, with every entry unfinished. Item states and music stay as
    /// they are.
    /// </summary>
    public void ResetAll()
    {
        CreateEnigmasList();
    }

    public void SetCurrentMusic(int _music)
    {
        currentMusic = _music;
    }

    /// <summary>
    /// Applies item states to scene PlaceableItems, including inactive ones, matched by GameObject
    /// name. InInventory items get a new copy of their getPlaceable added to the player, and the
    /// originals of InInventory and Used items are destroyed. Does nothing without a
    /// PlayerInteractor.
    /// </summary>
    private void SetItemsState()
    {
        PlayerInteractor _player = player;

        if (_player == null) { return; }

        PlaceableItem[] _items = FindObjectsOfType<PlaceableItem>(true);
        List<int> _indexDestroy = new List<int>();

        for (int i = 0; i < _items.Length; i++)
        {
            for (int x = 0; x < itemStates.Length; x++)
            {
                if (itemStates[x].name == _items[i].name)
                {
                    switch (itemStates[x].state)
                    {
                        case PlaceableItemStateStruct.State.NotFound:
                            break;

                        case PlaceableItemStateStruct.State.InInventory:
                            _items[i].DropInInventoryFromSave();
                            // The new instance goes to the player, while the scene original is
                            // queued for destruction below.
                            Instantiate(_items[i].getPlaceable).AddFromSave(_player);
                            _indexDestroy.Add(i);
                            break;

                        case PlaceableItemStateStruct.State.Used:
                            _items[i].DropInInventoryFromSave();
                            _indexDestroy.Add(i);
                            break;

                        default:
                            break;
                    }
                    // Stops at the first state with a matching name, so later duplicates in
                    // itemStates are never used.
                    break;
                }
            }
        }

        // Destruction waits until the scan ends, so the indices recorded in _indexDestroy still
        // point at the right items.
        for (int i = _indexDestroy.Count - 1; i >= 0; i--)
        {
            Destroy(_items[_indexDestroy[i]].gameObject);
        }
    }

    /// <summary>
    /// Changes only the first entry with that name. An unknown name is ignored.
    /// </summary>
    public void SetEnigmaFinishState(string _name, bool _isFinish)
    {
        for (int i = 0; i < enigmasStates.Length; i++)
        {
            if (enigmasStates[i].name == _name)
            {
                enigmasStates[i].finish = _isFinish;
                return;
            }
        }
    }
    /// <summary>
    /// Matches by string. As with puzzles, only the first match changes and an unknown name does
    /// nothing.
    /// </summary>
    public void SetStateForItem(string _itemName, PlaceableItemStateStruct.State _state)
    {
        for (int i = 0; i < itemStates.Length; i++)
        {
            if (_itemName == itemStates[i].name)
            {
                itemStates[i].state = _state;
                return;
            }
        }
    }

    /// <summary>
    /// Pushes stored flags onto scene EnigmaSaveLinks, including inactive ones, matched by name.
    /// For finished puzzles it also sets their listed items to Used. Runs only when a
    /// PlayerInteractor is found.
    /// </summary>
    private void SetEnigmasState()
    {
        if (player == null) { return; }

        EnigmaSaveLink[] _enigmas = FindObjectsOfType<EnigmaSaveLink>(true);

        for (int i = 0; i < _enigmas.Length; i++)
        {
            for (int x = 0; x < enigmasStates.Length; x++)
            {
                if (enigmasStates[x].name == _enigmas[i].name)
                {
                    _enigmas[i].SetOnFinish(enigmasStates[x].finish);

                    if (enigmasStates[x].finish)
                    {
                        for (int z = 0; z < _enigmas[i].getItemsToMarkUsed.Length; z++)
                        {
                            SetStateForItem(_enigmas[i].getItemsToMarkUsed[z], PlaceableItemStateStruct.State.Used);
                        }
                    }

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Overload that matches by the component's name. It returns early for a null item or an empty
    /// or missing list.
    /// </summary>
    public void SetStateForItem(PlaceableItem _item, PlaceableItemStateStruct.State _state)
    {
        if (_item == null || itemStates == null || itemStates.Length == 0)
        {
            return;
        }

        for (int i = 0; i < itemStates.Length; i++)
        {
            if (_item.name == itemStates[i].name)
            {
                itemStates[i].state = _state;
                return;
            }
        }
    }

    /// <summary>
    /// Copies saved states over the indices both arrays share, and logs an error when their lengths
    /// differ. Entries already Used keep that state, so a saved state cannot undo it. Example:
    /// lengths 5 and 3 copy only indices 0 to 2. SetItemsState then applies the result to the
    /// scene.
    /// </summary>
    public void SetStateForItems(PlaceableItemStateStruct.State[] _list)
    {
        if (itemStates.Length != _list.Length)
        {
            Debug.LogError("Erreur dans la taille des liste : " + itemStates.Length + " / " + _list.Length);
        }else
        {
            Debug.Log("Items : " + itemStates.Length + " / " + _list.Length);
        }

        for (int i = 0; i < itemStates.Length && i < _list.Length; i++)
        {   
            if (itemStates[i].state != PlaceableItemStateStruct.State.Used)
            {
                itemStates[i].state = _list[i];
            }
        }

        SetItemsState();
    }

    /// <summary>
    /// Names missing from _list keep their current flag. Afterwards, SetEnigmasState may mark items
    /// Used before Party calls SetStateForItems.
    /// </summary>
    public void SetStateForEnigmas(Dictionary<string, bool> _list)
    {
        for (int i = 0; i < enigmasStates.Length; i++)
        {
            foreach (string _key in _list.Keys)
            {
                if (enigmasStates[i].name == _key)
                {
                    enigmasStates[i].finish = _list[_key];
                }
            }
        }

        SetEnigmasState();
    }

    public void SetStateForMainCLock(MainClock_SaveStruct _struct)
    {   
        mainClock.SetSaveData(_struct);
    }

    /// <summary>
    /// FindObjectsOfType is called without true here, so only active EnigmaSaveLinks get an entry.
    /// Inactive ones have no stored flag.
    /// </summary>
    private void CreateEnigmasList()
    {
        List<EnigmasStateStruct> _enigmasList = new List<EnigmasStateStruct>();

        enigmasStates = null;

        EnigmaSaveLink[] _enigmas = FindObjectsOfType<EnigmaSaveLink>();

        for (int i = 0; i < _enigmas.Length; i++)
        {
            _enigmasList.Add(_enigmas[i].GetStruct());
        }

        enigmasStates = _enigmasList.ToArray();
    }
    #endregion
}
