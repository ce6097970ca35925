// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data asset made in code.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.name = "";
            Cloner.FillSerializedDefaults(asset);
            foreach (string message in new[] { "Awake", "OnEnable" })
            {
                // Private Awake or OnEnable on a base class is skipped here; Unity calls it.
                type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(asset, null);
            }
            return asset;
        }
    }
}
