/*
 * Pairs audio clips with a physic material and, at Start, caches its name suffixed with "
 * (Instance)".
 */
using UnityEngine;

public class PhysicSound : MonoBehaviour
{
    public AudioClip[] _audioClips;
    public PhysicMaterial _physicMaterial;

    [HideInInspector] public string _materialName;

    void Start()
    {
        _materialName = _physicMaterial.name + " (Instance)";
    }

}
