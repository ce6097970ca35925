// Stand-in for UnityEngine.PhysicMaterial (Unity engine): a surface asset known by its name (the
// scripts pick footstep sounds by it).
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        /// <summary>The collider a per-collider copy was made for (null for a shared material).</summary>
        internal Collider instanceOwner;

        public PhysicMaterial() { }
    }
}
