using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

public class InteractionTests : InteractionScene
{
    /// <summary>Player, save (with the clock and Party a level holds, if asked), inventory UI, and a
    /// key's PlaceableItem 1 m before the camera whose prefab is a Placeable with a renderer.</summary>
    Image CarryScene(bool withParty = false)
    {
        MakePlayer();
        Make<SaveManager>("Save", s =>
        {
            s.itemStates = new[] { new PlaceableItemStateStruct { name = "Item_Key" } };
            if (withParty) { s.gameObject.AddComponent<MainClock>(); s.gameObject.AddComponent<Party>(); }
        });
        var prefab = new GameObject("Key");
        Host.MakePrefab(prefab);
        var key = prefab.AddComponent<Placeable>();
        prefab.AddComponent<MeshRenderer>();
        Set(key, "id", "key");
        Set(key, "sprite", new Sprite { name = "keySprite" });
        At<PlaceableItem>("Item_Key", 1.5f, i => Set(i, "placeable", key));
        return Make<InventoryUI>("Inventory", i => i.gameObject.AddComponent<Image>()).GetComponent<Image>();
    }

    // The hovered Interractable sets the reticle, gets hover and click; a FearEvent counts its gaze.
    [Fact]
    public void LookingAndUsing()
    {
        MakePlayer();
        int hovers = 0, clicks = 0;
        var lever = At<Interractable>("Lever", 2f);
        Get<UnityEvent>(lever, "onRaycasted").AddListener(() => hovers++);
        lever.onInterraction.AddListener(() => clicks++);
        Frames(2);
        Assert.Equal("interact", reticleImage.sprite.name);
        Assert.Equal(2, hovers);
        E.Press(); Frames(3); E.Release(); // held: used once
        Assert.Equal(1, clicks);

        lever.isInterractable = false;
        Press(E);
        Assert.Equal("default", reticleImage.sprite.name);
        lever.isInterractable = true;
        lever.transform.position += Vector3.forward * 2; // out of reach
        Press(E);
        Assert.Equal("default", reticleImage.sprite.name);
        Assert.Equal(1, clicks);

        lever.gameObject.SetActive(false);
        var fear = At<FearEvent>("Eyes", 10f, f => Set(f, "timeOnRaycastForEvent", 5f));
        Frames(5);
        Assert.Equal(0.1f, fear.currentRaycastedTime, 3);
        Set(fear, "haveMinimumDistance", true); // the hit is 9.5 m away, past its 3 m
        Frames(1);
        Assert.Equal(0f, fear.currentRaycastedTime);
        Assert.Null(Host.lastException);
    }

    // Take, preview red / white on a matching Location, drop, take back; UI and save follow.
    [Fact]
    public void CarryingAndPlacing()
    {
        var ui = CarryScene();
        bool allow = false;
        int placed = 0;
        var slot = At<Location>("Slot", 2.8f, l => Set(l, "linkedId", "key"));
        slot.beforePlacementDelegate = (l, p) => allow;
        Get<UnityEvent>(slot, "onPlacedEvent").AddListener(() => placed++);
        Frames(1);
        Assert.False(ui.enabled);
        Assert.Equal("take", reticleImage.sprite.name);

        Press(E); // the item goes; the ray now meets the slot, which refuses
        var key = player.GetCurrentPlaceableInInventory();
        var outline = key.GetComponent<Outline>();
        Assert.Equal(PlaceableItemStateStruct.State.InInventory, SaveManager.getInstance.itemStates[0].state);
        Assert.True(ui.enabled);
        Assert.Equal("keySprite", ui.sprite.name);
        Assert.False(key.GetComponent<Collider>().enabled);
        Assert.Equal(ShadowCastingMode.Off, key.GetComponent<MeshRenderer>().shadowCastingMode);
        Assert.Equal(slot.transform, key.transform.parent);
        Assert.True(outline.enabled);
        Assert.Equal(Color.red, outline.OutlineColor);
        Press(E);
        Assert.Equal(0, placed);
        Assert.Same(key, player.GetCurrentPlaceableInInventory());

        allow = true;
        Frames(1);
        Assert.Equal(Color.white, outline.OutlineColor);
        slot.transform.position += Vector3.up * 5; // the ray leaves: back in the hand
        Frames(1);
        Assert.NotEqual(slot.transform, key.transform.parent);
        Assert.False(outline.enabled);
        slot.transform.position -= Vector3.up * 5;

        Press(E);
        Assert.Equal(1, placed);
        Assert.Null(player.GetCurrentPlaceableInInventory());
        Assert.Same(key, slot.currentPlaceableLinked);
        Assert.True(key.GetComponent<Collider>().enabled);
        Assert.Equal(ShadowCastingMode.TwoSided, key.GetComponent<MeshRenderer>().shadowCastingMode);
        Assert.False(ui.enabled);

        Press(E); // the placed key is taken back
        Assert.Same(key, player.GetCurrentPlaceableInInventory());
        Assert.Null(slot.currentPlaceableLinked);

        var other = At<PlaceableItem>("Item_Other", 1.5f, i => Set(i, "placeable", key)); // hands full
        Press(E);
        Assert.Equal("default", reticleImage.sprite.name);
        Assert.Same(key, player.GetCurrentPlaceableInInventory());
        Assert.True(other);
        Assert.Null(Host.lastException);
    }

    // An Examinable is held, turned by look input × examine sensitivity, put back exactly; no pause.
    [Fact]
    public void Examining()
    {
        PlayerPrefs.SetFloat("s_ex_rot", 240f);
        MakePlayer();
        var shelf = new GameObject("Shelf").transform;
        var book = At<Examinable>("Book", 1.5f, b => { b.transform.SetParent(shelf); b.transform.localRotation = Quaternion.Euler(10, 20, 30); });
        var (position, rotation) = (book.transform.localPosition, book.transform.localRotation);
        Frames(1);
        Assert.Equal("examine", reticleImage.sprite.name);

        Press(E);
        Assert.True(player.isOnExamine);
        Assert.Equal(player.GetComponent<PlayerMotor>().getCameraTransform, book.transform.parent.parent);
        Assert.False(player.GetComponent<PlayerLocking>().locked);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        var before = book.transform.rotation;
        Mouse.current.delta.Set(new Vector2(10, 0)); // rotationY 10 × mouse sensitivity 25
        Frames(1);
        Mouse.current.delta.Set(Vector2.zero);
        Assert.Equal(250 * 0.02f * 240 * 0.02f, Quaternion.Angle(before, book.transform.rotation), 2);

        Press(Keyboard.current.escapeKey); // ends the examination, opens no pause
        Assert.False(player.isOnExamine);
        Assert.False(GameManager.getInstance.onPause);
        Assert.True(player.GetComponent<PlayerLocking>().locked);
        Assert.Equal(shelf, book.transform.parent);
        Assert.Equal(position, book.transform.localPosition);
        Assert.Equal(rotation, book.transform.localRotation);
    }

    // The item saved InInventory is back in the hands when the party loads.
    [Fact]
    public void SavedItemComesBackInHands()
    {
        CarryScene(true);
        Frames(1);
        Press(E);
        Object.FindObjectOfType<Party>().SaveParty(); // as the main clock does

        Restart();
        var ui = CarryScene(true);
        Frames(2);
        Assert.Equal("key", player.GetCurrentPlaceableInInventory().getId);
        Assert.Null(Object.FindObjectOfType<PlaceableItem>());
        Assert.Equal("keySprite", ui.sprite.name);
        Assert.Null(Host.lastException);
    }
}
