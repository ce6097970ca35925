/*
 * When a bowl is placed on this object's Location, gives it the configured first checkpoint and
 * frees the Location, so the bowl starts its route from here.
 */
using UnityEngine;

[RequireComponent(typeof(Location))]
public class BowlAnchor : MonoBehaviour
{
    [SerializeField] private BowlCheckPoint target;
    private Location loc;

    private void Start()
    {
        loc = GetComponent<Location>();
    }

    public void OnBowlPlaced()
    {
        if (loc.currentPlaceableLinked != null && loc.currentPlaceableLinked.TryGetComponent<Bowl>(out Bowl _bowl))
        {
            _bowl.SetTarget(target);
            loc.ReleasePlaceableOnLocation();
        }
    }
}
