// Stand-in for UnityEngine.GameObject (Unity engine): a named, layered object holding components
// in a transform tree; activation and AddComponent run the scripts' lifecycle as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool isPrefab;
        private bool active = true;

        public int layer { get; set; }
        /// <summary>
        /// Any string can be set as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Host.Register(this);
            transform = new Transform();
            Attach(transform);
        }

        /// <summary>An object made by Instantiate: no Transform of its own yet.</summary>
        internal GameObject(string name, bool bare)
        {
            this.name = name;
            Host.Register(this);
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (component is Transform t && transform == null) transform = t;
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (isDestroyed || !active || isPrefab) return false;
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        internal bool inScene { get { return !transform.root.gameObject.isPrefab; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> tree = transform.Tree().Select(t => t.gameObject).ToList();
            Dictionary<GameObject, bool> before = tree.ToDictionary(g => g, g => g.activeInHierarchy);
            active = value;
            foreach (GameObject go in tree)
            {
                bool now = go.activeInHierarchy;
                if (now == before[go]) continue;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (now) mb.Activate();
                    else mb.Deactivate(true);
                }
            }
        }

        /// <summary>
        /// A tag that is not defined just gives false here, where Unity also logs an error.
        /// </summary>
        public bool CompareTag(string _tag) { return tag == _tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type != typeof(Transform) && typeof(Transform).IsAssignableFrom(type) && transform != null && transform.GetType() == typeof(Transform)) return ReplaceTransform(type);
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { require.first, require.second, require.third })
                {
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            Cloner.FillSerializedDefaults(component);
            Attach(component);
            if (component is MonoBehaviour mb && activeInHierarchy) mb.Activate();
            return component;
        }

        /// <summary>As the engine does for a UI element: an added RectTransform takes the plain Transform's place, pose and links kept.</summary>
        private Transform ReplaceTransform(Type type)
        {
            Transform old = transform, t = (Transform)Activator.CreateInstance(type, true);
            t.localPosition = old.localPosition; t.localRotation = old.localRotation; t.localScale = old.localScale;
            t.parentTransform = old.parentTransform;
            if (t.parentTransform != null) t.parentTransform.children[t.parentTransform.children.IndexOf(old)] = t;
            t.children = old.children;
            foreach (Transform child in t.children) child.parentTransform = t;
            t.owner = this;
            components[components.IndexOf(old)] = t;
            transform = t;
            return t;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.isDestroyed && type.IsInstanceOfType(c));
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.isDestroyed).OfType<T>().ToArray(); }
        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return transform.Tree().Select(t => t.gameObject)
                .Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<T>()).ToArray();
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the method named <paramref name="methodName"/> on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            // In this stub, a method that no script declares is skipped with no error, unlike
            // Unity's default SendMessageOptions.RequireReceiver, which logs one.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.isDestroyed) mb.Call(methodName, value);
            }
        }
    }
}
