using UnityEngine;

public class FogSettings : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        CheckPPV();
    }

    void CheckPPV()
    {
        // Checks a tiny sphere against PPV-layer volumes; the first hit's FogTool overrides global
        // fog. Outside any volume the last settings stay.
        LayerMask ppvLayer = LayerMask.GetMask("PPV");

        Collider[] intersection = Physics.OverlapSphere(transform.position, 0.1f, ppvLayer);

        if (intersection.Length != 0)
        {
            FogTool fp = intersection[0].gameObject.GetComponent<FogTool>();

            RenderSettings.fog = fp.m_fog;
            RenderSettings.fogColor = fp.m_color;
            RenderSettings.fogDensity = fp.m_density;
        }
    }
}
