// Stand-in for UnityEngine.Renderer and UnityEngine.MeshRenderer (Unity engine): holds the shared
// materials; `material(s)` swaps in per-renderer copies named "<name> (Instance)" on first access,
// as the engine does, so other users of the shared material are left alone.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] slots = new Material[0];

        public Renderer() { }

        public bool enabled { get; set; } = true;

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        /// <summary>The first material slot as assigned, without copying it.</summary>
        public Material sharedMaterial
        {
            get { return slots.Length > 0 ? slots[0] : null; }
            set { SetSlot0(value); }
        }

        /// <summary>A copy of the slot array as assigned, without copying the materials.</summary>
        public Material[] sharedMaterials
        {
            get { return (Material[])slots.Clone(); }
            set { slots = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>The first slot's per-renderer copy, made on first access (null without materials).</summary>
        public Material material
        {
            get
            {
                if (slots.Length == 0) return null;
                Material[] next = (Material[])slots.Clone();
                next[0] = Own(next[0]);
                slots = next;
                return slots[0];
            }
            set { SetSlot0(value); }
        }

        /// <summary>Every slot's per-renderer copy, made on first access.</summary>
        public Material[] materials
        {
            get
            {
                Material[] next = new Material[slots.Length];
                for (int i = 0; i < slots.Length; i++) next[i] = Own(slots[i]);
                slots = next;
                return (Material[])slots.Clone();
            }
            set { sharedMaterials = value; }
        }

        // The slot array is always replaced, never changed in place, so a clone made by Instantiate
        // never shares changes with its original.
        private void SetSlot0(Material value)
        {
            Material[] next = slots.Length > 0 ? (Material[])slots.Clone() : new Material[1];
            next[0] = value;
            slots = next;
        }

        private Material Own(Material shared)
        {
            if (shared == null || ReferenceEquals(shared.instanceOwner, this)) return shared;
            Material copy = new Material(shared);
            copy.name = shared.name + " (Instance)";
            copy.instanceOwner = this;
            return copy;
        }
    }

    public class MeshRenderer : Renderer
    {
        public MeshRenderer() { }
    }
}
