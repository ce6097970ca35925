// Stand-in for UnityEngine.RectTransform (Unity UI module): the Transform of a UI element, with a
// size. Anchors are not modelled: they are taken as collapsed at the parent's centre and the pivot
// at the element's centre, so sizeDelta is the element's size and anchoredPosition its local x, y.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        private Vector2 size;

        public RectTransform()
        {
        }

        /// <summary>The element's size (with collapsed anchors, the size itself).</summary>
        public Vector2 sizeDelta
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>The element's rectangle in its own space, centred on its origin.</summary>
        public Rect rect
        {
            get { return new Rect(-size.x / 2f, -size.y / 2f, size.x, size.y); }
        }

        /// <summary>The position relative to the anchors: here the local x and y.</summary>
        public Vector2 anchoredPosition
        {
            get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
