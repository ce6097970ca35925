// Stand-in for UnityEngine.EventSystems.EventSystem (Unity UI package): the scene's UI focus. It
// keeps the selected object and, each frame, sends OnUpdateSelected to that object's enabled
// IUpdateSelectedHandler scripts. No pointer or navigation input is processed here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        // Enabled EventSystems, oldest first; the first one is current.
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        private GameObject selected;

        /// <summary>The enabled EventSystem of the scene, or null when there is none.</summary>
        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => s == null);
                return systems.Count > 0 ? systems[0] : null;
            }
            set
            {
                if (value == null) return;
                systems.Remove(value);
                systems.Insert(0, value);
            }
        }

        /// <summary>The selected object, or null when it is gone or nothing is selected.</summary>
        public GameObject currentSelectedGameObject
        {
            get { return selected == null ? null : selected; }
        }

        public void SetSelectedGameObject(GameObject selectedObject)
        {
            selected = selectedObject;
        }

        private void OnEnable()
        {
            if (!systems.Contains(this)) systems.Add(this);
        }

        private void OnDisable()
        {
            systems.Remove(this);
        }

        private void Update()
        {
            if (current != this) return;
            GameObject target = currentSelectedGameObject;
            if (target == null || !target.activeInHierarchy) return;

            BaseEventData data = new BaseEventData(this);
            foreach (IUpdateSelectedHandler handler in target.GetComponents<IUpdateSelectedHandler>().ToList())
            {
                if (handler is Behaviour b && !b.isActiveAndEnabled) continue;
                handler.OnUpdateSelected(data);
            }
        }

        internal static void HostReset()
        {
            systems.Clear();
        }
    }
}
