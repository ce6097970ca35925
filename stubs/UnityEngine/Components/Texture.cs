// Stand-in for UnityEngine.Texture, Texture2D and RenderTexture (Unity engine): image assets known
// by their name; a render texture also keeps its size and whether it was released.
namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture() { }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int width { get; private set; }
        public int height { get; private set; }
        /// <summary>Bits of the depth buffer (0, 16, 24 or 32).</summary>
        public int depth { get; private set; }

        /// <summary>Host read-back: true once Release has freed the texture's memory.</summary>
        public bool released { get; private set; }

        public void Release() { released = true; }
    }
}
