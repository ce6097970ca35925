/*
 * Checks that every listed Location holds a Placeable with matching id and sub-id. If so, it locks
 * all those placeables and locations against interaction and invokes onSuccesEvent. An empty array
 * counts as solved.
 */
using UnityEngine;
using UnityEngine.Events;

public class LocationsOrderEnigma : MonoBehaviour
{
    [SerializeField]
    private Location[] locations;
    [SerializeField]
    private UnityEvent onSuccesEvent;

    public void Verify()
    {
        foreach(var location in locations)
        {
            if (!location.ContainsValidePlacable())
                return;
        }

        foreach(var location in locations)
        {
            location.currentPlaceableLinked.isInterractable = false;
            location.isInterractable = false;
        }

        if (onSuccesEvent != null)
            onSuccesEvent.Invoke();
    }
}
