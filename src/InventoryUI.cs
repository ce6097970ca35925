using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the sprite of the Placeable the player holds, hidden while the hands are empty. Only the
/// Image is hidden, so this object stays active and TimeManager can find it at death.
/// </summary>
public class InventoryUI : MonoBehaviour
{
    [SerializeField, Tooltip("Image de l'objet porté ; celle de cet objet si vide")]
    private Image itemImage;

    private void Awake()
    {
        if (itemImage == null)
            itemImage = GetComponent<Image>();
    }

    private void Update()
    {
        if (itemImage == null)
            return;

        PlayerInteractor _player = GameManager.getInstance.getPlayerInteractor;
        Placeable _placeable = _player != null ? _player.GetCurrentPlaceableInInventory() : null;

        // A held Placeable without a sprite shows nothing either.
        if (_placeable != null && _placeable.getSprite != null)
        {
            itemImage.sprite = _placeable.getSprite;
            itemImage.enabled = true;
        }
        else
        {
            itemImage.enabled = false;
        }
    }
}
