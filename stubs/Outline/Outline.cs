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

    public Mode OutlineMode { get; set; }
    public Color OutlineColor { get; set; } = Color.white;
    public float OutlineWidth { get; set; } = 2f;
}
