// Stand-in for UnityEngine.UI.Graphic (Unity UI package): the base of what a canvas draws (Image,
// TextMeshPro text); it holds the colour. Nothing is drawn here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    /// <summary>A Graphic that a UI mask can clip; nothing more here.</summary>
    public abstract class MaskableGraphic : Graphic
    {
    }
}
