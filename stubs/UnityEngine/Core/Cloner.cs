// Stand-in for the engine's Instantiate (Unity engine): clones an object tree and its components,
// pointing the clone's references to parts of the original tree at the clone's parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is ScriptableObject asset)
            {
                Object copy = asset.CloneMembers();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (Component component in map.Values.OfType<Component>().ToList())
            {
                if (!(component is Transform)) Remap(component, component.GetType(), map);
            }
            // Without a position, the copy keeps the original's local pose, now under the parent.
            Transform t = clone.transform;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            foreach (Transform part in t.Tree())
            {
                if (!part.gameObject.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in part.gameObject.components.OfType<MonoBehaviour>().ToList()) mb.Activate();
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name, true);
            clone.layer = source.layer;
            clone.tag = source.tag;
            if (!source.activeSelf) clone.SetActive(false);
            map[source] = clone;
            foreach (Component component in source.components)
            {
                Component copy = (Component)component.CloneMembers();
                if (copy is MonoBehaviour mb)
                {
                    mb.awoken = false;
                    mb.started = false;
                    mb.coroutines = new List<Coroutine>();
                }
                if (copy is Transform t)
                {
                    t.parentTransform = null;
                    t.children = new List<Transform>();
                }
                clone.Attach(copy);
                map[component] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.parentTransform = clone.transform;
                clone.transform.children.Add(childClone.transform);
            }
            return clone;
        }

        /// <summary>Copies the serialized values of <paramref name="target"/>'s own fields, remapped.</summary>
        private static void Remap(object target, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                // Every declared instance field is visited here, private and non-serialized ones
                // included, and delegates are rebound too; Unity's Instantiate carries over only
                // serialized fields.
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly && field.FieldType.IsValueType) continue;
                    field.SetValue(target, CloneValue(field.GetValue(target), map, 0));
                }
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 8) return value;
            Type type = value.GetType();
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is string || type.IsPrimitive || type.IsEnum) return value;
            if (value is Delegate d) return RemapDelegate(d, map);
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CloneValue(item, map, depth + 1));
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericTypeDefinition && type.Namespace != "System")
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                Remap(copy, type, map);
                return copy;
            }
            return value;
        }

        /// <summary>
        /// The engine's serializer never leaves a script's serialized field null: strings are empty,
        /// arrays and lists empty, [Serializable] classes (UnityEvent...) new instances.
        /// </summary>
        internal static void FillSerializedDefaults(object target)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type type = field.FieldType;
                    if (field.GetValue(target) != null || field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || field.IsDefined(typeof(SerializeField)))) continue;
                    if (type == typeof(string)) field.SetValue(target, "");
                    else if (type.IsArray) field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(target, Activator.CreateInstance(type));
                    else if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null) field.SetValue(target, Activator.CreateInstance(type));
                }
            }
        }

        private static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate remapped = part;
                if (part.Target is Object target && map.TryGetValue(target, out Object mapped))
                {
                    remapped = Delegate.CreateDelegate(part.GetType(), mapped, part.Method);
                }
                result = Delegate.Combine(result, remapped);
            }
            return result;
        }
    }
}
