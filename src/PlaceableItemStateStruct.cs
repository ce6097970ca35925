/*
 * Save entry for one item, matched to scene PlaceableItems by name. Party and PartyData map the
 * states to 0, 1 and 2 in declaration order.
 */
using UnityEngine;

[System.Serializable]
public class PlaceableItemStateStruct
{
    public string name;
    public State state;

    public enum State { NotFound, InInventory, Used }
}
