/*
 * Records distinct key ids and fires onFinishEvent once the recorded ids are exactly the ids in
 * keysId. Duplicates are ignored, but ids not in keysId are kept and count toward the size check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RotativeRoomManager : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onFinishEvent;
    [SerializeField]
    private int[] keysId;
    
    private List<int> currentList = new List<int>();




    public void SetKey(int _id)
    {
        if (currentList.Contains(_id))
        {
            return;
        }

        currentList.Add(_id);
        Verify();
    }

    private void Verify()
    {
        if (currentList.Count != keysId.Length)
        {
            return;
        }

        for (int i = 0; i < keysId.Length; i++)
        {
            if (!currentList.Contains(keysId[i]))
            {
                return;
            }
        }

        onFinishEvent?.Invoke();

        Debug.Log("FINISH ROTROOM");
    }


}
