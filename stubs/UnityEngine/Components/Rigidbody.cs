// Stand-in for UnityEngine.Rigidbody and ForceMode (Unity engine): a passive body: position and
// rotation are the transform's, MovePosition moves it, and forces are turned into velocity (of a
// body of mass 1); nothing is simulated.
namespace UnityEngine
{
    public enum ForceMode
    {
        /// <summary>Continuous force over one physics step.</summary>
        Force,
        /// <summary>Instant kick.</summary>
        Impulse,
    }

    public class Rigidbody : Component
    {
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public Vector3 velocity { get; set; }
        /// <summary>A kinematic body is moved only by the scripts; forces do not act on it.</summary>
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }

        public void MovePosition(Vector3 position) { transform.position = position; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }
}
