/*
 * Slot that accepts a Placeable whose id equals linkedId. While the player's raycast hits it with
 * a matching held object, the object is moved onto the slot as a preview and outlined white, or
 * red if beforePlacementDelegate refuses. A click commits it through DropPlaceableOnLocation. The
 * placement stays in currentPlaceableLinked until Placeable's pickup calls
 * ReleasePlaceableOnLocation. ContainsValidePlacable also compares sub-ids.
 */
using UnityEngine;
using UnityEngine.Events;

public class Location : Interractable
{
    /// <summary>
    /// Returning false vetoes placement; it is asked both during the raycast preview and before a
    /// drop.
    /// </summary>
    public delegate bool BeforePlacementDelegate(Location _thisLocation, Placeable _placeable);

    private Collider coll;

    public BeforePlacementDelegate beforePlacementDelegate;

    [SerializeField]
    [Tooltip("Désactive le collider du Location lorsqu'un Placeable est lié dessus")]
    private bool disableCollider = true;
    [SerializeField]
    [Tooltip("Seul un object 'Placeable' avec un 'id' égale à linkedId pourra être placé sur cette 'Location'")]
    private string linkedId;
    [SerializeField]
    [Tooltip("Id secondaire utilisé pour la comparaison de 'Placeable' et 'Location' similaires")]
    private string linkedSubId;
    [SerializeField]
    private Vector3 placementOffset;
    [SerializeField]
    [Tooltip("Est appelé losqu'un Placeable est placé sur ce Location")]
    private UnityEvent onPlacedEvent;
    [SerializeField]
    [Tooltip("Est appelé losqu'un Placeable est retiré sur ce Location")]
    private UnityEvent onRemovedEvent;

    [SerializeField]
    private Placeable startWhitThisOne;

    /// <summary>
    /// Encapsulates the current Placeable that is linked on this Location
    /// </summary>
    public Placeable currentPlaceableLinked { get; private set; }
    /// <summary>
    /// Encapsulates and Disable/Enable the collider component of this object depend on 'disableCollider'
    /// </summary>
    public bool isInactifCollider
    {
        get 
        {
            return !coll.enabled;
        }
        // With disableCollider false the setter does nothing, while the getter still reports the
        // collider's state.
        set
        {
            if(disableCollider)
                coll.enabled = !value;
        }
    }


    /// <summary>
    /// Repeats the base Awake steps so that Setup caches coll before Start can drop
    /// startWhitThisOne.
    /// </summary>
    private void Awake()
    {
        isInterractable = startOnInteractable;
        Setup();
    }

    public override void InterractionWithPlayerClick(PlayerInteractor _player)
    {
        base.InterractionWithPlayerClick(_player);
        // The player's reference is cleared only when the drop succeeds; otherwise the player
        // keeps the object.
        if (_player.GetCurrentPlaceableInInventory() != null)
        {
            if (DropPlaceableOnLocation(_player.GetCurrentPlaceableInInventory()))
                _player.SetStockedObjectToNull();
        }
    }
    public override Reticle.ReticleState GetReticle()
    {
        return Reticle.ReticleState.Interact;
    }
    protected override void Setup()
    {
        base.Setup();
        coll = GetComponent<Collider>();
    }
    private void Start()
    {
        if (startWhitThisOne != null)
        {
            DropPlaceableOnLocation(startWhitThisOne);
        }
    }
    public override void InterractionWithPlayerRaycast(PlayerInteractor _player)
    {
        base.InterractionWithPlayerRaycast(_player);

        if (_player.GetCurrentPlaceableInInventory() != null)
        {
            // The preview only moves the held object onto an empty matching slot;
            // currentPlaceableLinked and the colliders stay untouched.
            if (_player.GetCurrentPlaceableInInventory().getId == linkedId && currentPlaceableLinked == null)
            {
                _player.GetCurrentPlaceableInInventory().transform.parent = transform;
                _player.GetCurrentPlaceableInInventory().transform.position = this.transform.position;
                // The offset is added in the slot's local space after parenting. For example, an
                // unrotated, unscaled slot at (0,1,0) with offset (0,0.2,0) puts the object at
                // (0,1.2,0).
                _player.GetCurrentPlaceableInInventory().transform.localPosition += placementOffset;
                _player.GetCurrentPlaceableInInventory().transform.rotation = this.transform.rotation;


                if(beforePlacementDelegate != null)
                {
                    if (!beforePlacementDelegate(this, _player.GetCurrentPlaceableInInventory()))
                    {
                        _player.GetCurrentPlaceableInInventory().SetOutline(Placeable.OutlineType.Red);
                        return;
                    }
                }

                _player.GetCurrentPlaceableInInventory().SetOutline(Placeable.OutlineType.White);
            }
        }
    }

  
    public bool DropPlaceableOnLocation(Placeable _placeable)
    {
        // The delegate runs before the id and vacancy check, so it also sees placeables that would
        // be refused anyway. Either refusal returns false with nothing changed.
        if(beforePlacementDelegate != null)
        {
            if (!beforePlacementDelegate(this, _placeable))
                return false;
        }

        if (_placeable.getId == linkedId && currentPlaceableLinked == null)
        {
            _placeable.transform.parent = transform;
            _placeable.transform.position = this.transform.position;
            _placeable.transform.localPosition += placementOffset;
            _placeable.transform.rotation = this.transform.rotation;
            _placeable.GetComponent<Collider>().enabled = true;
            _placeable.SetOutline(Placeable.OutlineType.Disable);
            _placeable.HideShadows(false);
            // Disables the slot's own collider when disableCollider is set, until
            // ReleasePlaceableOnLocation turns it back on.
            isInactifCollider = true;
            currentPlaceableLinked = _placeable;

            if (onPlacedEvent != null)
                onPlacedEvent.Invoke();

            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Return 'true' if a valide Placeable is currently placed on this.
    /// </summary>
    /// <returns></returns>
    public bool ContainsValidePlacable()
    {
        if (currentPlaceableLinked == null)
            return false;

        // A drop already required the id to match, so for a linked placeable the sub-id comparison
        // decides the result.
        if (currentPlaceableLinked.getId == linkedId && currentPlaceableLinked.getSubId == linkedSubId)
            return true;

        return false;
    }

    public void ReleasePlaceableOnLocation()
    {
        // Only resets the slot's state; moving the Placeable away is left to the caller, as
        // Placeable does by unparenting first.
        isInactifCollider = false;
        currentPlaceableLinked = null;

        if (onRemovedEvent != null)
            onRemovedEvent.Invoke();
    }
}
