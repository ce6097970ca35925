// Stand-in for UnityEngine.Sprite (Unity engine): a 2D image asset, known here only by its name.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() { }
    }
}
