/*
 * Pickup that shows a white outline while the player's raycast is on it. When clicked, it spawns a
 * copy of its Placeable prefab, clicks that copy into the player's inventory, destroys itself and
 * records the InInventory state in SaveManager.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlaceableItem : Interractable
{
    private Outline outline;
    /// <summary>
    /// One-frame flag: the raycast sets it, and the next Update shows the outline and clears the
    /// flag. The outline goes off on the first frame without a raycast.
    /// </summary>
    private bool onOutline;

    [SerializeField]
    private UnityEvent onDropInInvetoryFromSave;

    [SerializeField]
    private Placeable placeable;
    public Placeable getPlaceable { get { return placeable; } }

    protected override void Setup()
    {
        base.Setup();

        reticle = Reticle.ReticleState.Take;
        outline = gameObject.AddComponent<Outline>();
        outline.OutlineColor = Color.white;
        outline.OutlineMode = Outline.Mode.OutlineAll;
        outline.OutlineWidth = 5f;
        outline.enabled = false;

    }
    private void Update()
    {
        if (onOutline)
        {
            onOutline = false;
            outline.enabled = true;
        }
        else
            outline.enabled = false;
    }

    public void DropInInventoryFromSave()
    {
        onDropInInvetoryFromSave?.Invoke();
    }

    public override void InterractionWithPlayerRaycast(PlayerInteractor _player)
    {
        base.InterractionWithPlayerRaycast(_player);
        outline.OutlineColor = Color.white;
        onOutline = true;
    }
    public override void InterractionWithPlayerClick(PlayerInteractor _player)
    {

        base.InterractionWithPlayerClick(_player);
        var placeableSpawned = Instantiate<Placeable>(placeable);
        placeableSpawned.InterractionWithPlayerClick(_player);
        // Destroy is deferred to the end of the frame, so the save call below still receives this
        // object.
        Destroy(gameObject);

        SaveManager.getInstance.SetStateForItem(this, PlaceableItemStateStruct.State.InInventory);
        DropInInventoryFromSave();
    }
}
