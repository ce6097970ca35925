// Stand-in for UnityEngine.Rigidbody and ForceMode (Unity engine): a passive body: position and
// rotation are the transform's, MovePosition moves it, and forces are recorded and turned into
// velocity; nothing is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        /// <summary>Continuous force over one physics step, using the mass.</summary>
        Force = 0,
        /// <summary>Continuous acceleration over one physics step, ignoring the mass.</summary>
        Acceleration = 5,
        /// <summary>Instant kick using the mass.</summary>
        Impulse = 1,
        /// <summary>Instant change of velocity, ignoring the mass.</summary>
        VelocityChange = 2,
    }

    public class Rigidbody : Component
    {
        public Rigidbody() { }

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
        public float mass { get; set; } = 1f;
        /// <summary>A kinematic body is moved only by the scripts; forces do not act on it.</summary>
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }

        /// <summary>Host read-back: every AddForce call, oldest first (kinematic ones included).</summary>
        public readonly List<(Vector3 force, ForceMode mode)> addedForces = new List<(Vector3 force, ForceMode mode)>();

        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            addedForces.Add((force, mode));
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }
    }
}
