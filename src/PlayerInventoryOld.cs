/*
 * Tracks which items from an inspector-assigned list the player holds, as a dictionary mapping
 * each item to an owned flag that starts false. Each method finds an item by scanning the keys and
 * comparing getName, then reads or flips its flag. The key set never changes after Start, which
 * must run first because the dictionary is null before it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A component that stores an inventory of items.
/// </summary>
public class PlayerInventoryOld : MonoBehaviour
{
    [SerializeField] Item[] items;
    Dictionary<Item, bool> itemsList;

    private void Start()
    {
        itemsList = new Dictionary<Item, bool>();

        for (int i = 0; i < items.Length; i++)
        {
            Debug.Log("Add : " + items[i].getName);
            // Dictionary.Add throws if the same Item appears twice in the array.
            itemsList.Add(items[i], false);
        }
    }


    public bool TryHaveItem(string _itemName, out Item _item)
    {
        foreach (Item item in itemsList.Keys)
        {
            if (item.getName == _itemName)
            {
                _item = item;
                // Returns the owned flag with _item already set, so a false result alone does not
                // mean the name was not found.
                return itemsList[item];
            }
        }

        Debug.LogError("Item " + _itemName + " not found in the Dictionary");
        _item = null;
        return false;
    }
        
    public void RemoveItem(string _itemName)
    {
        foreach (Item item in itemsList.Keys)
        {
            if (item.getName == _itemName)
            {
                itemsList[item] = false;
                return;
            }
        }

        Debug.LogError("Item " + _itemName + " not found in the Dictionary");
    }

        public void AddItem(string _itemName)
    {
        foreach (Item item in itemsList.Keys)
        {
            if (item.getName == _itemName)
            {
                if (itemsList[item])
                {
                    Debug.LogError($"L'Item {_itemName} est déjà en votre inventaire");
                    return;
                }

                itemsList[item] = true;
                return;
            }
        }

        Debug.LogError("Item " + _itemName + " not found in the Dictionary");

    }
}
