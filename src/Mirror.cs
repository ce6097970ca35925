/*
 * Holds a render texture, a target renderer and a texture field; Start does no work.
 */
using UnityEngine;

public class Mirror : MonoBehaviour
{
    [SerializeField]
    private RenderTexture camTexture;
    [SerializeField]
    private Renderer targetTexture;

    private Texture2D texture;

    private void Start()
    {
        
    }
}
