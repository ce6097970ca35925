/*
 * Steps two shader floats, _Red and _Green, on this object's material up or down by 0.1 from
 * starting values of 0.6 and 0.3, with no clamping. For example, two NextRed calls set _Red to
 * about 0.8.
 */
using UnityEngine;

public class NumberDrawToy : MonoBehaviour
{
    private Renderer rend;
    private float current_R = 0.6f;
    private float current_G = 0.3f;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        rend.material.SetFloat("_Red", current_R);
        rend.material.SetFloat("_Green", current_G);
    }

    public void NextRed()
    {
        current_R += 0.1f;
        rend.material.SetFloat("_Red", current_R);
    }

    public void PreviousRed()
    {
        current_R -= 0.1f;
        rend.material.SetFloat("_Red", current_R);
    }

    public void NextGreen()
    {
        current_G += 0.1f;
        rend.material.SetFloat("_Green", current_G);
    }

    public void PreviousGreen()
    {
        current_G -= 0.1f;
        rend.material.SetFloat("_Green", current_G);
    }
}
