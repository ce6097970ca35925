using UnityEngine;

/// <summary>
/// An item asset of the old inventory; PlayerInventoryOld finds its items by getName.
/// </summary>
[CreateAssetMenu(fileName = "Item", menuName = "ScriptableObjects/Item")]
public class Item : ScriptableObject
{
    [SerializeField]
    [Tooltip("Nom utilisé pour retrouver l'item dans l'inventaire")]
    private string itemName;

    public string getName { get { return itemName; } }
}
