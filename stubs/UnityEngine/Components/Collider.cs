// Stand-in for UnityEngine.Collider, SphereCollider and BoxCollider (Unity engine): the shapes the
// physics queries test (each one a sphere here) and the surface material; `material` gives a
// per-collider copy named "<name> (Instance)", as the engine does.
namespace UnityEngine
{
    public class Collider : Component
    {
        private PhysicMaterial shared;

        public Collider() { }

        public bool enabled { get; set; } = true;

        /// <summary>A trigger reports overlaps (OnTrigger..., sent by the host) instead of colliding;
        /// physics queries still hit it.</summary>
        public bool isTrigger { get; set; }

        /// <summary>The material as assigned, without copying it.</summary>
        public PhysicMaterial sharedMaterial
        {
            get { return shared; }
            set { shared = value; }
        }

        /// <summary>This collider's own copy of the material, made on first access (null without one).</summary>
        public PhysicMaterial material
        {
            get
            {
                if (shared == null || ReferenceEquals(shared.instanceOwner, this)) return shared;
                PhysicMaterial copy = new PhysicMaterial();
                copy.name = shared.name + " (Instance)";
                copy.instanceOwner = this;
                shared = copy;
                return copy;
            }
            set { shared = value; }
        }

        /// <summary>Radius of the sphere standing for this collider in physics queries.</summary>
        internal virtual float queryRadius { get { return 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public SphereCollider() { }

        public float radius { get; set; } = 0.5f;

        internal override float queryRadius { get { return radius; } }
    }

    public class BoxCollider : Collider
    {
        public BoxCollider() { }
    }
}
