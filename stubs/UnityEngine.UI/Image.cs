// Stand-in for UnityEngine.UI.Image (Unity UI package): a sprite drawn on a canvas; a state holder
// for sprite and colour.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite shownSprite;

        public Sprite sprite
        {
            get { return shownSprite; }
            set { shownSprite = value; }
        }
    }
}
