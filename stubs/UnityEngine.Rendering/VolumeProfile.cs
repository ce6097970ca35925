// Stand-in for UnityEngine.Rendering.VolumeProfile (Unity render pipeline core): the list of
// post-processing overrides of a Volume; TryGet finds one by type. The host (as a scene would)
// adds the overrides with Add<T>.
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            foreach (VolumeComponent c in components)
            {
                if (c is T found)
                {
                    component = found;
                    return true;
                }
            }
            component = null;
            return false;
        }

        /// <summary>Host side: adds a new override of type T and returns it.</summary>
        public T Add<T>() where T : VolumeComponent
        {
            T component = CreateInstance<T>();
            components.Add(component);
            return component;
        }
    }
}
