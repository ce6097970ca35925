using UnityEngine;

public class PortalTextureSetup : MonoBehaviour
{
    private Camera cam;
    [SerializeField] private Renderer planeRenderer;
    [SerializeField] private Shader shader;
    private Material material;

    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponent<Camera>();
        
        if (cam.targetTexture != null)
        {
            // Frees any texture set in the editor before it is replaced.
            cam.targetTexture.Release();
        }
        planeRenderer.material = material = new Material(shader);
        // Sized to the screen with a 24-bit depth buffer. It is created only once, so a later
        // resize keeps the old size.
        cam.targetTexture = new RenderTexture(Screen.width, Screen.height, 24);
        planeRenderer.material.mainTexture = cam.targetTexture;
    }

    private void OnDestroy()
    {
        // Frees the texture and material made in Start.
        Destroy(cam.targetTexture);
        Destroy(material);
    }
}
