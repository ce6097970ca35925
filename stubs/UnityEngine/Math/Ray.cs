// Stand-in for UnityEngine.Ray (Unity engine): origin and unit direction for physics casts.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        private Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

        /// <summary>Always normalised, as in the engine.</summary>
        public Vector3 direction { get => dir; set => dir = value.normalized; }

    }
}
