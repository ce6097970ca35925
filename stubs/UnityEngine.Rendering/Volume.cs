// Stand-in for UnityEngine.Rendering.Volume (Unity render pipeline core): the component that applies
// a VolumeProfile to the camera; here it holds the profile (an empty one is made on first read
// when the scene gives none). Nothing is rendered.
namespace UnityEngine.Rendering
{
    public class Volume : Behaviour
    {
        private VolumeProfile profileInstance;

        public VolumeProfile profile
        {
            get
            {
                if (profileInstance == null) profileInstance = ScriptableObject.CreateInstance<VolumeProfile>();
                return profileInstance;
            }
            set { profileInstance = value; }
        }
    }
}
