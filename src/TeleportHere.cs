using UnityEngine;

public class TeleportHere : MonoBehaviour
{
    [SerializeField] private Transform elementToTeleport;

    [Tooltip("On it if is null")]
    [SerializeField] private Transform teleportToMe;

    private void Awake()
    {
        if (elementToTeleport == null)
        {
            Debug.LogWarning("elementToTeleport n'est pas assigné !");
        }

        // With no destination assigned, this object's own transform is used.
        if (teleportToMe == null)
        {
            teleportToMe = transform;
        }
    }

    /// <summary>
    /// Copies the world position and rotation of the destination and leaves scale unchanged.
    /// </summary>
    public void TeleportElement()
    {
        // Vérifie si elementToTeleport est assigné
        if (elementToTeleport == null)
        {
            Debug.LogWarning("elementToTeleport n'est pas assigné !");
            return;
        }

        // Déplace elementToTeleport à la position et rotation de teleportToMe
        elementToTeleport.position = teleportToMe.position;
        elementToTeleport.rotation = teleportToMe.rotation;
    }

    /// <summary>
    /// Moves any given transform to the same destination and ignores elementToTeleport.
    /// </summary>
    public void TeleportElement(Transform _elementToTeleport)
    {
        // Vérifie si elementToTeleport est assigné
        if (_elementToTeleport == null)
        {
            Debug.LogWarning("_elementToTeleport est vide !");
            return;
        }

        // Déplace elementToTeleport à la position et rotation de teleportToMe
        _elementToTeleport.position = teleportToMe.position;
        _elementToTeleport.rotation = teleportToMe.rotation;
    }
}
