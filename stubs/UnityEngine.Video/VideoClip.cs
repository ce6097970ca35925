// Stand-in for UnityEngine.Video.VideoClip (Unity engine): a video asset, referenced only.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
    }
}
