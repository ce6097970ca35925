// Stand-in for UnityEngine.UI.Graphic (Unity UI package): the base of what a canvas draws (Image,
// TextMeshPro text); it holds the colour. Nothing is drawn here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color currentColor = Color.white;

        public virtual Color color
        {
            get { return currentColor; }
            set { currentColor = value; }
        }
    }

    /// <summary>A Graphic that a UI mask can clip; nothing more here.</summary>
    public abstract class MaskableGraphic : Graphic
    {
    }
}
