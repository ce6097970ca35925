/*
 * Extends VideoK7 with two texture lists and a table of sounds keyed by one index into each list.
 */
using UnityEngine;

public class K7 : VideoK7
{
    [SerializeField]
    Texture[] textures_A;

    [SerializeField]
    Texture[] textures_B;

    [SerializeField]
    K7Sound[] k7Sounds;

    public int getTextureA_Lenght { get => textures_A.Length; }
    public int getTextureB_Lenght { get => textures_B.Length; }

    public Texture GetTextureA(int _idx)
    {
        // Out-of-range indices, including negative ones, return null instead of throwing.
        if (_idx >= 0 && _idx < textures_A.Length)
        {
            return textures_A[_idx];
        }
        return null;
    }

    public Texture GetTextureB(int _idx)
    {
        if (_idx >= 0 && _idx < textures_B.Length)
        {
            return textures_B[_idx];
        }
        return null;
    }

    public AudioClip GetSound(int _idxA, int _idxB)
    {
        // A linear scan in which the first entry matching both indices wins; if nothing matches,
        // it returns null.
        foreach (K7Sound k7 in k7Sounds)
        {
            if (k7.texture_A_Value == _idxA && k7.texture_B_Value == _idxB)
            {
                return k7.clip;
            }
        }
        return null;
    }
}
