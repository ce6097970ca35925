// Stand-in for Outline (an outline-effect script from an asset package, global namespace): draws an
// outline around its object's renderers; here a state holder for colour, mode, width and enabled.
using UnityEngine;

public class Outline : MonoBehaviour
{
    /// <summary>Which parts of the outline are drawn.</summary>
    public enum Mode
    {
        OutlineAll,
        OutlineVisible,
    }

    [SerializeField] private Mode outlineMode;
    [SerializeField] private Color outlineColor = Color.white;
    [SerializeField] private float outlineWidth = 2f;

    public Mode OutlineMode
    {
        get { return outlineMode; }
        set { outlineMode = value; }
    }

    public Color OutlineColor
    {
        get { return outlineColor; }
        set { outlineColor = value; }
    }

    public float OutlineWidth
    {
        get { return outlineWidth; }
        set { outlineWidth = value; }
    }
}
