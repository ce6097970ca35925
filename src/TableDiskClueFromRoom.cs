/*
 * Turns on the emission keyword and starts this renderer's emission black in Awake.
 */
using UnityEngine;

public class TableDiskClueFromRoom : MonoBehaviour
{
    private Renderer rend;

    private void Awake()
    {
        rend = GetComponent<Renderer>();
        rend.material.EnableKeyword("_EMISSION");
        rend.material.SetColor("_EmissionColor", Color.black);
    }
}
