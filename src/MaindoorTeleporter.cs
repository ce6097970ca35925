/*
 * Moves this object between a hall and a rotative room by reparenting it and setting its local
 * position and Euler rotation from inspector values.
 */
using UnityEngine;

public class MaindoorTeleporter : MonoBehaviour
{
    [Header("Hall")]
    [SerializeField]
    Vector3 positionInHall;
    [SerializeField]
    Vector3 rotationInHall;
    [SerializeField]
    Transform parentHall;

    [Header("RotativeRoom")]
    [SerializeField]
    Vector3 positionInRotativeRoom;
    [SerializeField]
    Vector3 rotationInRotativeRoom;
    [SerializeField]
    Transform parentRotative;

    public void TeleporteToHall()
    {
        // The parent is set first so that the local values below are measured in the new parent's
        // space.
        transform.parent = parentHall;
        transform.localPosition = positionInHall;
        transform.localRotation = Quaternion.Euler(rotationInHall);
    }

    public void TeleporteToRotativeRoom()
    {
        transform.parent = parentRotative;
        transform.localPosition = positionInRotativeRoom;
        transform.localRotation = Quaternion.Euler(rotationInRotativeRoom);
    }

}
