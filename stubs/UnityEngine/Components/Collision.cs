// Stand-in for UnityEngine.Collision (Unity engine): what OnCollisionEnter receives; the host
// builds one for the collider that was hit and delivers it with SendMessage.
namespace UnityEngine
{
    public class Collision
    {
        public Collision() { }

        /// <summary>Host side: a collision with <paramref name="other"/>.</summary>
        public Collision(Collider other) { collider = other; }

        /// <summary>The other object's collider.</summary>
        public Collider collider { get; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
