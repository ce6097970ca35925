/*
 * Tracks which of twelve keys have been placed on the clock. SetSaveData restores the flags and
 * locks filled slots. SetKey records a new key and marks its item as used, then either saves
 * through Party or, once every flag is set, grants three successes and fires the completion event.
 * keys is created only in SetSaveData, so that call must come before SetKey.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class MainClock : MonoBehaviour
{
    [SerializeField]
    private Location[] locations;
    [SerializeField]
    private Simple2PointsAnimation[] clapet;
    [SerializeField]
    private UnityEvent on12KeysEvent;
    public bool[] keys{get; private set;}

    [SerializeField]
    private GameObject doorTextTrigger;

    //Party
    private Party party;


    private void Start()
    {
        party = GetComponentInChildren<Party>();
    }

    public void SetKey(int _key)
    {
        // The valid index range is fixed at 0 to 11, independent of the array lengths.
        if(_key < 0 || _key >= 12)
        {
            Debug.LogError("Erreur dans la valeur donnée par la clé");
            return;
        }
        keys[_key] = true;
        bool end = true;

        // end stays true only if every slot, including those filled earlier, is set.
        for (int i = 0; i < keys.Length; i++)
        {
            if(!keys[i])
            {   
                end = false; 
                break;
            }
        }

        StartCoroutine(LockKeysCoroutine());

        SaveManager.getInstance.SetStateForItem("Item_" + locations[_key].transform.name, PlaceableItemStateStruct.State.Used);

        if (!end)
        {
            party.SaveParty();
            return;
        }

        //Success
        SuccessManager.getInstance.NeverDiedSuccess();
        SuccessManager.getInstance.NeverHelpedSuccess();
        SuccessManager.getInstance.YouBeatTheClock();

        on12KeysEvent?.Invoke();
    }

    public void SetSaveData(MainClock_SaveStruct _data)
    {
        if (keys == null)
            keys = new bool[_data.keys.Length];

        if(_data.keys.Length != keys.Length)
        {
            Debug.LogError("Une erreur dans le nombre de clés est survenu : " + _data.keys.Length + " / " + keys.Length);
            // A length mismatch disables this component and leaves keys unchanged.
            enabled = false;
            return;
        }


        for (int i = 0; i < _data.keys.Length; i++)
        {
            keys[i] = _data.keys[i];
            if (keys[i])
            {
                doorTextTrigger?.SetActive(false);
                // locations, clapet and keys are indexed in parallel, one entry per slot.
                locations[i].isInterractable = false;
                clapet[i].GoToOneState();
            }
        }
    }

    /// <summary>
    /// Blocks every slot for three seconds, then reopens only the slots whose key is still missing.
    /// </summary>
    private IEnumerator LockKeysCoroutine()
    {
        for (int i = 0; i < locations.Length; i++)
            locations[i].isInterractable = false;
        
        yield return new WaitForSeconds(3f);
        
        for (int i = 0; i < keys.Length; i++)
            if(!keys[i])
                locations[i].isInterractable = true;
    }
}
