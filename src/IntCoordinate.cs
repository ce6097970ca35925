/*
 * Exposes a grid coordinate set in the inspector as a read-only value.
 */
using UnityEngine;

public class IntCoordinate : MonoBehaviour
{
    [SerializeField]
    Vector2Int coordinate;

    public Vector2Int getCoordinate { get => coordinate; }
}
