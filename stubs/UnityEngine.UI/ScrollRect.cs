// Stand-in for UnityEngine.UI.ScrollRect (Unity UI package): a scrolled view; a state holder for
// its content and viewport RectTransforms and its normalized scroll position (0 to 1 on each axis,
// y 1 at the top). The content is not moved here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform contentRect;
        [SerializeField] private RectTransform viewportRect;
        private Vector2 scrollPosition = new Vector2(0f, 1f);

        public RectTransform content
        {
            get { return contentRect; }
            set { contentRect = value; }
        }

        public RectTransform viewport
        {
            get { return viewportRect; }
            set { viewportRect = value; }
        }

        public Vector2 normalizedPosition
        {
            get { return scrollPosition; }
            set { scrollPosition = value; }
        }
    }
}
