// Stand-in for UnityEngine.Object (Unity engine): the base of every engine object; a destroyed
// object compares equal to null, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool isDestroyed;
        private static int nextId = 1;
        internal int instanceId = nextId++;

        public virtual string name
        {
            // A destroyed object still returns its name here, while Unity throws
            // MissingReferenceException.
            get { return objectName; }
            set { objectName = value; }
        }

        internal Object CloneMembers()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = nextId++;
            copy.isDestroyed = false;
            return copy;
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return instanceId; }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.isDestroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj, float t = 0f) { Host.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Instantiate(original, null, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, position, rotation); }

        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object
        {
            return FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            // Only components are searched, so asking for GameObject gives an empty array here;
            // Unity returns the scene's game objects.
            return Host.SceneObjects(includeInactive).SelectMany(go => go.components).OfType<T>().ToArray();
        }
    }
}
