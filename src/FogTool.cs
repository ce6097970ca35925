using UnityEngine;

/// <summary>
/// Fog values read by FogSettings when the camera is inside this volume's collider.
/// </summary>
public class FogTool : MonoBehaviour
{
    public bool m_fog;
    public Color m_color;
    [Range(0, 1)]
    public float m_density;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
