// Stand-in for UnityEngine.Camera (Unity engine): a state holder (enabled, field of view, target
// texture); `Camera.main` is the first enabled camera of an active object tagged "MainCamera".
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Camera() { }

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c && c.enabled && c.CompareTag("MainCamera")); }
        }

        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The texture the camera renders into instead of the screen (null: the screen).</summary>
        public RenderTexture targetTexture { get; set; }
    }
}
