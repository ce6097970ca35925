/*
 * Ties one scene object's puzzle state to SaveManager, keyed by the transform's name. Restoring a
 * state fires the matching UnityEvent. Marking it finished records the flag in SaveManager and
 * sets each listed item to Used.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnigmaSaveLink : MonoBehaviour
{
    [SerializeField] private UnityEvent onFinishState;
    [SerializeField] private UnityEvent onNotFinishedState;
    [SerializeField] private string[] itemsToMarkUsed;

    public bool isFinish { get; private set; }

    /// <summary>
    /// SaveManager.SetEnigmasState calls this when loading. It only sets the flag and fires an
    /// event, and it writes nothing back to SaveManager.
    /// </summary>
    public void SetOnFinish(bool _finish)
    {
        isFinish = _finish;

        if (_finish)
        {
            if (onFinishState != null)
                onFinishState.Invoke();
        }
        else
        {
            if (onNotFinishedState != null)
                onNotFinishedState.Invoke();
        }
    }
    
    public string[] getItemsToMarkUsed {get{return itemsToMarkUsed;}}
    public void MarkFinish()
    {
        isFinish = true;
        // SaveManager matches entries by name, so if no entry has this name, nothing is recorded.
        SaveManager.getInstance.SetEnigmaFinishState(transform.name, true);

        for (int i = 0; i < itemsToMarkUsed.Length; i++)
        {
            SaveManager.getInstance.SetStateForItem(itemsToMarkUsed[i], PlaceableItemStateStruct.State.Used);
        }
    }


    public EnigmasStateStruct GetStruct()
    {
        // Every entry starts unfinished. SaveManager.CreateEnigmasList builds its list from these,
        // and SetStateForEnigmas later overwrites the flags with saved ones.
        return new EnigmasStateStruct() { name = transform.name, finish = false };
    }
}
